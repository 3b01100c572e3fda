/*
 * Idle state: on entry it stops the agent by aiming it at its own position and plays the owner's
 * idle clip; it has no per-frame work.
 */
using UnityEngine;

public class BasePeopleIdleState : BaseState
{
    private BasePeopleCom people;

    public BasePeopleIdleState(BasePeopleCom p)
    {
        people = p;
    }

    public override void Enter()
    {
        // Setting a destination needs an enabled agent, so this step is skipped while the agent is
        // switched off.
        if (people.agent.enabled)
        {
            people.SetDestination(people.transform.position);
        }
        people.PlayAnim(people.idleAnimName);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }
}
