/*
 * Sends a person to fetch a free captor. Enter reserves the captor by marking it working, or sends
 * the person home to die if none is free. Within 1 unit of the captor's front, and only while the
 * room is working, it hands the event, queue, room and death position to the captor. The person
 * then walks to deadPos, where it is disposed.
 */
using UnityEngine;

public class GoToCaptorTask : BaseTask
{
    private BasePeopleCom people;
    private CaptorRoomCom room;
    private CaptorCom captor;
    /// <summary>
    /// Set once the captor has been handed the job; it switches ExcuteInGap from the
    /// captor-distance check to the deadPos check.
    /// </summary>
    private bool talkedWithCaptor;
    private Vector3 deadPos;
    private EvtModel evtModel;
    private WaitingRoomQueueCom queue;
    public GoToCaptorTask(BasePeopleCom p, WaitingRoomQueueCom q, CaptorRoomCom r, EvtModel em, Vector3 dp)
    {
        queue = q;
        people = p;
        room = r;
        deadPos = dp;
        evtModel = em;
    }

    public override void Enter( )
    {
        base.Enter();
        captor = room.GetFreeCaptor();
        if(captor != null)
        {
            captor.SetIsWorking(true);
            people.MoveTo(captor.GetFrontPos());
        }
        else
        {
            people.GoBackToBirthPosAndDie();
        }
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        if (!talkedWithCaptor)
        {
            float dist = UnityExtension.DistanceXZ(people.transform.position, captor.GetFrontPos());
            if(dist < 1.0f)
            {
                if(room.IsWorking())
                {
                    talkedWithCaptor = true;
                    // The captor gets the same deadPos the messenger heads for, along with the
                    // shared event model, queue and room.
                    captor.GoToAndTakeCrimerBack(evtModel, queue, room, deadPos, 15f);
                    people.MoveTo(deadPos);
                }
                else
                {
                    people.GoBackToBirthPosAndDie();
                }
            }
                
        }
        else
        {
            float dist = UnityExtension.DistanceXZ(people.transform.position, deadPos);
            // No finished flag is set here; ending the person is left to whatever handles
            // DisposePeople.
            if (dist < 1.0f)
                EvtDispatcher.Trigger(Events.DisposePeople, people);
        }
    }

    public override void Exit()
    {
        base.Exit();
    }
}
