/*
 * Sends a prisoner to eat. Enter queues the prisoner at the dining hall and registers OnExitQueue,
 * which switches to the bowl walk and heads for the chair. Eat disables the agent, snaps the
 * prisoner to the chair's animation pose and schedules AfterEat after EAT_SEC seconds. AfterEat
 * releases the chair, destroys any bowl and sends the prisoner back to its bed.
 */
using DG.Tweening;
using UnityEngine;

public class PrisonerGoToDiningTask : BaseTask
{
    private PrisonerCom prisoner;
    private DiningHallCom diningHall;
    private ChairCom chair;

    const float EAT_SEC = 25.0f;

    public PrisonerGoToDiningTask(PrisonerCom p, DiningHallCom d, ChairCom c)
    {
        prisoner = p;
        diningHall = d;
        chair = c;
    }

    public override void Enter()
    {
        base.Enter();
        diningHall.AddToQueue(prisoner);
        // This callback is the only link from the queue to this task; every later step is chained
        // through callbacks rather than polling.
        prisoner.onExitQueueCb = OnExitQueue;
    }

    private void OnExitQueue(QueueCom q)
    {
        prisoner.walkAnimName = Prisoner.WalkWithBowl;
        prisoner.MoveTo(chair.triggerPos.position, Eat);
    }

    private void Eat()
    {
        prisoner.SetAgentEnable(false);
        prisoner.transform.position = chair.animPos.position;
        prisoner.transform.rotation = chair.animPos.rotation;
        prisoner.PlayAnim(Prisoner.Eat);
        
        // With EAT_SEC at 25, a prisoner seated at time 100 finishes eating at about 125.
        SupportBehavior.inst.AddCbAfter(EAT_SEC, AfterEat);
    }

    private void AfterEat()
    {
        isFinished = true;
        chair.Release();
        prisoner.walkAnimName = People.Walk;
        if(prisoner.bowl != null)
        {
            GameObject.Destroy(prisoner.bowl);
            prisoner.bowl = null;
        }
        prisoner.GoToBedAndSleep(prisoner.bed);
    }

    public override void Exit()
    {
        prisoner.walkAnimName = Prisoner.Walk;
        base.Exit();
    }
}
