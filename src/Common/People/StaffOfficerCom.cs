/*
 * Seated court official that sits after the base Start and plays its court clip on request,
 * returning to sitting after a delay of 2.
 */
using UnityEngine;

public class StaffOfficerCom : BasePeopleCom
{
    public string courtAnimName = "ShiYeSitting";
    public string sittingAnimName = "MasterSitting";

    public override void Start()
    {
        base.Start();
        Sit();
    }

    public override void InitAnimName()
    {
        base.InitAnimName();
        // The sit clip comes from the serialized sittingAnimName field, so the value set in the
        // Inspector is used.
        sitAnimName = sittingAnimName;
    }

    public void Sit()
    {
        ChangeState(new BasePeopleSitState(this));
    }

    public void PlayCourtAnim()
    {
        PlayAnim(courtAnimName);
        SupportBehavior.inst.AddCbAfter(2, () => { Sit(); });
    }
}
