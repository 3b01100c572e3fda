/*
 * Escorts a criminal back for a captor. If the waiting-room queue is working, the captor walks to
 * the queue entrance half a second later, and a criminal-creation event is raised at once at the
 * captor's position. If the queue is not working, the captor is booked back into its room straight
 * away. ExcuteInGap polls in two phases, the entrance check and then the room check. On arriving
 * in the room it clears the captor's working flag and snaps the captor into its slot.
 */
using UnityEngine;

public class CaptorTakeCriminalBackTask : BaseTask
{
    private EvtModel evt;
    private WaitingRoomQueueCom queueCom;
    private BasePeopleCom people;
    private CaptorRoomCom room;
    private Vector3 posInRoom;
    /// <summary>
    /// False while heading for the queue entrance; once true, ExcuteInGap only checks for arrival
    /// at posInRoom.
    /// </summary>
    private bool movingToRoom;

    public CaptorTakeCriminalBackTask(BasePeopleCom p, EvtModel em, WaitingRoomQueueCom q, CaptorRoomCom r)
    {
        people = p;
        evt = em;
        queueCom = q;
        room = r;
    }

    public override void Enter()
    {
        base.Enter();
        if(queueCom.IsWorking())
        {
            SupportBehavior.inst.AddCbAfter(0.5f, ()=>{people.MoveTo(queueCom.GetEnterPos());});
            EvtDispatcher.Trigger(Events.CreateCrimer, new object[]{evt, people.transform.position});
        }
        else
        {
            // With the queue not working there is no entrance leg, so the room slot is taken now
            // and polling starts in the second phase.
            posInRoom = room.CaptorComeBack((CaptorCom)people);
            movingToRoom = true;
        }
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        if (!movingToRoom)
        {
            float dist = UnityExtension.DistanceXZ(people.transform.position, queueCom.GetEnterPos());
            if(dist < 1.0f)
            {
                posInRoom = room.CaptorComeBack((CaptorCom)people);
                movingToRoom = true;
            }
                
        }
        else
        {
            float dist = UnityExtension.DistanceXZ(people.transform.position, posInRoom);
            // The isWorking check makes the arrival handling run once, because the flag is cleared
            // right inside it.
            if(dist < 1.0f && ((CaptorCom)people).isWorking)
            {
                ((CaptorCom)people).SetIsWorking(false);
                people.transform.position = posInRoom;
                people.Idle();
            }
        }
    }

    public override void Exit()
    {
        base.Exit();
        people = null;
    }
}
