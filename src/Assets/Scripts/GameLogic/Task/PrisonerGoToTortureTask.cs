/*
 * Sends a prisoner to a torture device. It enables the agent, walks the prisoner to the trigger
 * position and reserves the device. On arrival the prisoner enters for sec seconds and a finish
 * callback is registered. After the finish callback, the prisoner walks back and sleeps once
 * within 0.5 units of its bed's trigger.
 */
using UnityEngine;

public class PrisonerGoToTortureTask : BaseTask
{
    private PrisonerCom prisoner;
    private TortureCom torture;
    private float sec;
    /// <summary>
    /// Set by the finish callback; until then polling does nothing.
    /// </summary>
    private bool isBacking = false;
    private bool isStartedTorture;

    public PrisonerGoToTortureTask(PrisonerCom p, TortureCom t, float s)
    {
        prisoner = p;
        torture = t;
        sec = s;
    }

    public override void Enter()
    {
        base.Enter();
        prisoner.SetAgentEnable(true);
        prisoner.MoveTo(torture.GetTriggerPos(), OnArrive);
        torture.Occupy(prisoner);
    }

    private void OnArrive()
    {
        // Guards against a repeated arrival callback entering the device twice or registering a
        // second finish callback.
        if(!isStartedTorture)
        {
            isStartedTorture = true;
            torture.PrisonerEnter(prisoner, sec);
            torture.AddFinishCb(OnFinishTorture);
        }
        
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        if (isBacking)
        {
            var dist = UnityExtension.DistanceXZ(prisoner.transform.position, prisoner.bed.GetTriggerPos());
            if (dist < 0.5f)
                prisoner.Sleep(prisoner.bed);
        }
        
    }

    private void OnFinishTorture()
    {
        prisoner.MoveTo(prisoner.bed.GetTriggerPos());
        isBacking = true;
    }
}
