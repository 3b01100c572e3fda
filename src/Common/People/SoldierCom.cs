/*
 * Soldier that walks with soldier clips. It escorts someone to a point, then walks back to
 * standingPos and takes that transform's rotation before idling. PlayStandAndKnockAnim plays the
 * knock clip and goes idle after the given seconds.
 */
using UnityEngine;

public class SoldierCom : BasePeopleCom
{
    public Transform standingPos;

    public override void InitAnimName()
    {
        walkAnimName = Soldier.Walk;
        idleAnimName = Soldier.Stand;
    }

    public void FollowPrisonerGoTo(Vector3 p)
    {
        // On arrival, ComeBackToCourt starts a second walk back to the post.
        base.MoveTo(p, ComeBackToCourt);
    }

    public void ComeBackToCourt()
    {
        base.MoveTo(standingPos.position, () =>
        {
            this.transform.rotation = standingPos.rotation;
            Idle();
        });
    }

    public void GoBackToHome()
    {
    }

    public void PlayStandAndKnockAnim(float sec)
    {
        PlayAnim(Soldier.StandKnock);
        SupportBehavior.inst.AddCbAfter(sec, () =>
        {
            Idle();
        });
    }

    /// <summary>
    /// Sets standingPos; birthPos is left as it is.
    /// </summary>
    public void SetBirthPos(Transform t)
    {
        standingPos = t;
    }

    public bool IsNotInPosition()
    {
        // True when farther than 1 unit from the post on the horizontal plane.
        return transform.position.DistanceXZ(standingPos.position) > 1;
    }
}
