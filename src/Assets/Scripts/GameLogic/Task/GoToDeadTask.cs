/*
 * Walks a person to a death position. Once within 1 unit on the XZ plane, it marks the task
 * finished and fires DisposePeople for them.
 */
using UnityEngine;

public class GoToDeadTask : BaseTask
{
    private Vector3 deadPos;
    private BasePeopleCom people;

    public GoToDeadTask(BasePeopleCom p, Vector3 d)
    {
        deadPos = d;
        people = p;
    }

    public override void Enter()
    {
        base.Enter();
        people.MoveTo(deadPos);
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        float dist = UnityExtension.DistanceXZ(people.transform.position, deadPos);
        if (dist < 1.0f)
        {
            Suicide();
        }
    }

    public override void Exit()
    {
        base.Exit();
        people = null;
    }

    /// <summary>
    /// isFinished is set before the dispatch, so the task already counts as complete when
    /// DisposePeople handlers run.
    /// </summary>
    private void Suicide()
    {
        isFinished = true;
        EvtDispatcher.Trigger(Events.DisposePeople, people);
    }
}
