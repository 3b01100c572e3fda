/*
 * Sends a person into the court when it is working, or home to die otherwise. The task finishes
 * once the person is within 1 unit of the stand position and is no longer the one on court.
 */
using UnityEngine;

public class GoToCourtTask : BaseTask
{
    private BasePeopleCom people;
    private QueueCom queue;
    private CourtCom court;

    public GoToCourtTask(BasePeopleCom p, CourtCom c)
    {
        people = p;
        court = c;
    }

    public override void Enter()
    {
        base.Enter();

        if(court.IsWorking())
        {
            // A plaintiff is entered together with its follower; anyone else enters alone.
            if(people is PlaintiffCom)
            {
                court.PeopleEnter(people, ((PlaintiffCom)people).follower);
            }
            else
            {
                court.PeopleEnter(people);
            }
        }
        else
        {
            people.GoBackToBirthPosAndDie();
        }
        
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        float dist = UnityExtension.DistanceXZ(people.transform.position, court.GetStandPos());
        // Requiring onCourtPeople to differ keeps the task running while this person is being
        // judged.
        if(dist < 1.0f && court.onCourtPeople != people)
        {
            isFinished = true;
        }
    }

    public override void Exit()
    {
        base.Exit();
    }
}
