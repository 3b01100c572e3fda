/*
 * Sleep state: it claims the bed, stops and disables the agent, hides the rope, switches to the
 * plain clips, sets the character to the bed's lie-down pose and plays one of four sleep clips at
 * random. Exit only re-enables the agent.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrisonerSleepState : BaseState
{
    private BasePeopleCom people;
    private BedCom bed;

    public PrisonerSleepState(BasePeopleCom p, BedCom b)
    {
        people = p;
        bed = b;
    }

    public override void Enter()
    {
        bed.Occupy(people);
        // The destination is set before the agent is disabled, because the agent accepts a
        // destination only while enabled.
        people.SetDestination(people.transform.position);
        people.SetAgentEnable(false);
        // Needs a PrisonerCom owner that has a rope part.
        var pre = people as PrisonerCom;
        pre.rope.SetActive(false);
        // With the rope now inactive, InitAnimName picks the People walk and stand clips.
        pre.InitAnimName();
        // The position and rotation are written after the agent is switched off.
        people.transform.position = bed.GetLiedownPos();
        people.transform.rotation = bed.GetLiedownRot();
        var animNames = new List<string>() { Prisoner.Sleep0, Prisoner.Sleep1, Prisoner.Sleep2, Prisoner.Sleep3 };
        people.PlayAnim(animNames[Random.Range(0, animNames.Count)]);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
        people.SetAgentEnable(true);
    }
}
