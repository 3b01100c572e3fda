/*
 * Environment animation that drives a set of DOTweenAnimation components. PlayAnim starts them
 * all. PlayEndAnim pauses them and snaps each transform back to the world position, rotation and
 * local scale recorded in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DoTweenAnimCom : EnvAnimCom
{
    public List<Vector3> pos, rot, scl;
    public List<DOTweenAnimation> anims;
    /// <summary>
    /// Values are appended, so pos, rot and scl must start empty for index i to line up with
    /// anims[i].
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < anims.Count; i++)
        {
            pos.Add(anims[i].transform.position);
            rot.Add(anims[i].transform.rotation.eulerAngles);
            scl.Add(anims[i].transform.localScale);
        }
    }

    public override void PlayAnim()
    {
        for (int i = 0; i < anims.Count; i++)
        {
            anims[i].DOPlay();
        }
        base.PlayAnim();
    }

    public override void PlayEndAnim()
    {
        for (int i = 0; i < anims.Count; i++)
        {
            anims[i].DOPause();
            anims[i].transform.position = pos[i];
            anims[i].transform.rotation = Quaternion.Euler(rot[i]);
            anims[i].transform.localScale = scl[i];
        }
        base.PlayEndAnim();
    }
}
