/*
 * Puts a person into the court queue, or finishes at once when the court has no one and the queue
 * is empty. Otherwise it ends as soon as the person is no longer inside the queue.
 */
using UnityEngine;

public class GoToQueueTask : BaseTask {
    private BasePeopleCom people;
    private QueueCom queue;
    private CourtCom court;

    public GoToQueueTask(BasePeopleCom p, QueueCom q, CourtCom c)
    {
        people = p;
        queue = q;
        court = c;
    }

    public override void Enter() {
        base.Enter();
        // With no one on court and an empty queue there is nothing to wait for, so queuing is
        // skipped.
        if (!court.HasPeople() && queue.IsEmpty())
        {
            isFinished = true;
        }
        else
        {
            queue.AddPeople(people);
        }
    }

    public override void ExcuteInGap() {
        base.ExcuteInGap();
        if (!isFinished) {
            // Leaving the queue is the only end condition once queued.
            if (!queue.IsInsde(people)) {
                isFinished = true;
            }
        }
    }
}
