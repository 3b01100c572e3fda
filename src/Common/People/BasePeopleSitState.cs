/*
 * Sitting state that only plays the owner's sit clip on entry; court officials override
 * sitAnimName to pick their own clip.
 */
using UnityEngine;

public class BasePeopleSitState : BaseState
{
    private BasePeopleCom people;

    public BasePeopleSitState(BasePeopleCom p)
    {
        people = p;
    }

    public override void Enter()
    {
        people.PlayAnim(people.sitAnimName);
    }

    public override void Execute()
    {
    }

    public override void Exit()
    {
    }
}
