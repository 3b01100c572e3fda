/*
 * Plays and stops music and sound effects by name, with volume control and an on/off switch.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IAudioManager : IMgr
{
    void PlayMusic(string name, float v);

    void StopMusic(string name);

    void PlaySound(string name, float v, bool autoDestroy = true);


    void SetVol(float v);

    float GetVol();

    void SetEnable(bool flag);
}
