/*
 * Torture station that, after the base play runs, parents the prisoner under the level's anim
 * anchor at zero local offset and rotation, remembering the previous parent.
 */
using UnityEngine;

public class MilingTortureCom : TortureCom
{
    Transform lastPeopleParent;
    public override void OnPlayTorture(float sec)
    {
        base.OnPlayTorture(sec);
        lastPeopleParent = people.transform.parent;
        people.transform.SetParent(prisonerAnimPos[level]);
        people.transform.localPosition = Vector3.zero;
        people.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
    }
    /// <summary>
    /// Restoring the parent first keeps the trigger-point position set by Update, since SetParent
    /// keeps world position by default.
    /// </summary>
    public override void OnEndTorture()
    {
        people.transform.SetParent(lastPeopleParent);
        base.OnEndTorture();
    }
}
