/*
 * Spawns an effect at a position, optionally auto-destroyed after a duration, and removes effects.
 */
using UnityEngine;

public interface IEffectManager : IMgr
{
    GameObject CreateEffect(string name, Vector3 pos, bool autoDestroy, float duation = 2);
    void DestroyEffect(GameObject obj);
}
