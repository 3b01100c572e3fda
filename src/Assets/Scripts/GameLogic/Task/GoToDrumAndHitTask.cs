/*
 * Runs a plaintiff's drum beating. If the drum is held by someone else, the queue is full or the
 * drum is not working, the person's tasks are replaced with a walk to the death position.
 * Otherwise the drum is reserved and the person walks to it. Within 0.5 units the person is
 * snapped into place, shows the stick and hits the drum. More than 2 seconds later the drum is
 * released, the stick hidden and the task finished.
 */
using DG.Tweening;
using UnityEngine;

public class GoToDrumAndHitTask : BaseTask
{
    private DrumCom drum;
    private BasePeopleCom people;
    private Transform deadPos;
    private QueueCom queue;
    /// <summary>
    /// False while walking to the drum; true once the hit has started, which switches ExcuteInGap
    /// to the timer check.
    /// </summary>
    private bool inPosition;
    private float startHitDrumTime;
    public GoToDrumAndHitTask(BasePeopleCom p, DrumCom d, QueueCom q, Transform dp)
    {
        people = p;
        drum = d;
        queue = q;
        deadPos = dp;
    }
    public override void Enter()
     {
        base.Enter();
        if((drum.IsOccupied() && drum.people != people) || (queue.IsFull() || !drum.IsWorking()))
        {
            BasePeopleCom p = people;
            Transform destinPos = deadPos;
            
            // Drops this and every queued task, then starts the death walk at once instead of
            // waiting for another poll.
            p.RemoveAllTask();
            p.AddTask(new GoToDeadTask(p, destinPos.position));
            p.StartCurrentTask();
        }
        else
        {
            people.MoveTo(drum.GetStandingPos());
            drum.Occupy(people);
        }
     }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        if(!isFinished)
        {
            if(!inPosition)
            {
                float dist = UnityExtension.DistanceXZ(people.transform.position, drum.GetStandingPos());
                if (dist< 0.5f)
                {
                    inPosition = true;
                    // The hit start time; the task ends on the first poll more than 2 seconds
                    // later, e.g. a hit at time 10.0 ends on the first poll after 12.0.
                    startHitDrumTime = Time.time;
                    people.transform.position = drum.GetStandingPos();
                    people.Idle();
                    ((PlaintiffCom)people).ShowStick(true);
                    ((PlaintiffCom)people).HitDrum(drum.transform.position);

                }
            }
            else if (Time.time - startHitDrumTime > 2.0f)
            {
                isFinished = true;
                drum.Release();
                ((PlaintiffCom)people).ShowStick(false);
            }
        }
        
    }

    public override void Exit()
    {
        base.Exit();
        people = null;
        drum = null;
        deadPos = null;
    }
}
