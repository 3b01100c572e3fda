/*
 * Reserves a bed, records it as the prisoner's bed and walks the prisoner there. On the first poll
 * within 1 unit of the bed's trigger position, the prisoner goes to sleep.
 */
using UnityEngine;

public class PrisonerGoToBedAndSleepTask : BaseTask
{
    private PrisonerCom prisoner;
    private BedCom bed;
    /// <summary>
    /// Cleared on arrival so Sleep is called only once, even though polling continues.
    /// </summary>
    private bool movingToBed = true;

    public PrisonerGoToBedAndSleepTask(PrisonerCom p, BedCom b)
    {
        prisoner = p;
        bed = b;
    }

    public override void Enter()
    {
        base.Enter();
        bed.Occupy(prisoner);
        prisoner.bed = bed;
        prisoner.MoveTo(bed.GetTriggerPos());
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        if (movingToBed && UnityExtension.DistanceXZ(bed.GetTriggerPos(), prisoner.transform.position) < 1.0f)
        {
            movingToBed = false;
            prisoner.Sleep(bed);
        }
    }
}
