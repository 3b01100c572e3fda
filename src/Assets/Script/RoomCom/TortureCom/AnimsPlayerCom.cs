/*
 * Environment animation that plays animNames[i] on anims[i] at start and animEndNames[i] at end.
 * Both name lists need at least as many entries as anims.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimsPlayerCom : EnvAnimCom
{
    public List<Animator> anims;
    public List<string> animNames;
    public List<string> animEndNames;
    public override void PlayAnim()
    {
        for (int i = 0; i < anims.Count; i++)
        {
            anims[i].Play(animNames[i]);
        }
    }
    public override void PlayEndAnim()
    {
        for (int i = 0; i < anims.Count; i++)
        {
            anims[i].Play(animEndNames[i]);
        }
    }
}
