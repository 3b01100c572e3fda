/*
 * Patrol guard that uses the soldier walk clip and the guard stand clip.
 */
using UnityEngine;

public class WalkingGuardCom : BasePeopleCom
{
    public override void InitAnimName()
    {
        walkAnimName = Soldier.Walk;
        idleAnimName = Soldier.GuardStand;
    }
}
