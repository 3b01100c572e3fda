/*
 * Walk state: it enables the agent, sends it to the target and plays the walk clip, then checks
 * for arrival about once a second. On arrival it switches the owner to idle and invokes the
 * optional callback.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class BasePeopleWalkState : BaseState
{
    private BasePeopleCom people;
    private Vector3 targetPos;
    private Action callback;
    /// <summary>
    /// Starting at 0 means the first check runs on the first Execute once Time.time passes 1
    /// second.
    /// </summary>
    private float lastCheckTime = 0;
    private float checkGap = 1f;

    public BasePeopleWalkState(BasePeopleCom p, Vector3 t, Action cb)
    {
        people = p;
        targetPos = t;
        callback = cb;
    }

    public override void Enter()
    {
        people.SetAgentEnable(true);
        people.SetDestination(targetPos);
        people.PlayAnim(people.walkAnimName);
    }

    public override void Execute()
    {
        if (Time.time - lastCheckTime > checkGap)
        {
            lastCheckTime = Time.time;
            // Only the horizontal distance counts; closer than 0.4 units counts as arrival.
            if (UnityExtension.DistanceXZ(people.transform.position, targetPos) < 0.4f)
            {
                // Idle replaces this state before the callback runs. A callback that calls MoveTo
                // therefore starts a new walk that this call will not overwrite.
                people.Idle();
                if (callback != null)
                {
                    callback();
                }
            }
        }
    }

    public override void Exit()
    {
    }
}
