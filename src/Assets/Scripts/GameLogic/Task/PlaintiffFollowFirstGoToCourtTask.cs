/*
 * Makes a follower mirror a lead person. Each poll compares the lead's current task with the last
 * one seen and reacts only when it changes. Drumming makes the follower walk just past the lead's
 * destination, and queuing makes it join the waiting-room queue. Going to court advances that
 * queue if the follower is inside it. Going to die sends the follower home to die.
 */
using UnityEngine;

public class PlaintiffFollowFirstGoToCourtTask  :BaseTask
{
    private BasePeopleCom people;
    private BasePeopleCom targetPeople;
    /// <summary>
    /// The last observed task of the target; it starts null, so the first poll reacts to whatever
    /// the target is doing.
    /// </summary>
    private BaseTask lastTargetTask;
    private WaitingRoomQueueCom waitingRoomQueue;
    private CourtCom court;

    public PlaintiffFollowFirstGoToCourtTask(BasePeopleCom p, BasePeopleCom t, WaitingRoomQueueCom wq, CourtCom c)
    {
        people = p;
        targetPeople = t;
        waitingRoomQueue = wq;
        court = c;
    }

    public override void Enter()
    {
        base.Enter();
    }

    private void CheckAndFollow()
    {
        if (lastTargetTask != targetPeople.GetCurrentTask())
        {
            lastTargetTask = targetPeople.GetCurrentTask();

            if(lastTargetTask is GoToDrumAndHitTask)
            {
                Vector3 destin = targetPeople.GetDestin();
                // Adds a unit vector pointing from the follower toward the destination, so it
                // stops one unit beyond it; e.g. from (0,0,0) toward (3,0,4) it moves to
                // (3.6,0,4.8).
                destin = (destin - people.transform.position).normalized + destin;
                people.MoveTo(destin);
            }
            else if(lastTargetTask is GoToQueueTask)
            {
                waitingRoomQueue.AddPeople(people);
            }
            else if(lastTargetTask is GoToCourtTask && waitingRoomQueue.IsInsde(people))
            {
                waitingRoomQueue.QueueMoveForward();
            }
            else if(lastTargetTask is GoToDeadTask)
            {
                people.GoBackToBirthPosAndDie();
            }
        }
        
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        CheckAndFollow();
    }
}
