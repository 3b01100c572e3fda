/*
 * Seated court official. It sits after the base Start and, on request, plays its court clip, then
 * returns to sitting after a delay of 2.
 */
using UnityEngine;

public class MasterCom : BasePeopleCom
{
    public string courtAnimName = "MasterClapping";
    public string sittingAnimName = "MasterSitting";

    public override void Start()
    {
        base.Start();
        // Replaces whatever state base.Start set, such as idle when there are no tasks.
        Sit();
    }

    public override void InitAnimName()
    {
        base.InitAnimName();
        sitAnimName = "MasterSitting";
    }

    public void Sit()
    {
        ChangeState(new BasePeopleSitState(this));
    }

    public void PlayCourtAnim()
    {
        PlayAnim(courtAnimName);
        // The delayed callback from SupportBehavior switches back to the sit state.
        SupportBehavior.inst.AddCbAfter(2, () => { Sit(); });
    }
}
