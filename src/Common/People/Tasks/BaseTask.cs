/*
 * Base for tasks run by BasePeopleCom. Excute is called every frame but runs ExcuteInGap at most
 * once per checkGap, and a subclass sets isFinished so its owner moves on to the next task.
 */
using UnityEngine;
using UnityEngine.AI;

public class BaseTask
{
    protected bool isFinished;
    protected float checkGap = 0.5f;
    protected float lastCheckTime = 0;

    public virtual void Enter()
    {
    }

    public virtual void Excute()
    {
        // Example: with checkGap 0.5 and lastCheckTime 0, a frame at 0.6 runs ExcuteInGap; the
        // next run needs Time.time above 1.1.
        if (Time.time - lastCheckTime > checkGap)
        {
            lastCheckTime = Time.time;
            ExcuteInGap();
        }
    }

    public virtual void ExcuteInGap()
    {

    }

    public virtual void Exit()
    {
    }

    public virtual bool IsFinish()
    {
        return isFinished;
    }
}
