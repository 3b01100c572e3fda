/*
 * Captor task: on Enter it tells the room the captor is going out, then every half second checks
 * whether the captor is within 1 unit of deadPos. Once there it hides the renderers, and after sec
 * it shows them again and marks the task finished.
 */
using UnityEngine;

public class CaptorGoToDeadPosTask : BaseTask
{
    private Vector3 deadPos;
    private BasePeopleCom people;
    private float sec;
    private CaptorRoomCom room;

    public CaptorGoToDeadPosTask(BasePeopleCom p, Vector3 d,CaptorRoomCom r, float s)
    {
        deadPos = d;
        people = p;
        sec = s;
        room = r;
    }

    public override void Enter()
    {
        base.Enter();
        room.CaptorGoOut(people as CaptorCom);
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        // Only the horizontal distance is compared.
        if (UnityExtension.DistanceXZ(people.transform.position, deadPos) < 1)
        {
            Hide();
        }
    }

    public override void Exit()
    {
        base.Exit();
        people = null;
    }

    private void Hide()
    {
        people.MeshActive(false);
        // isFinished is set only in the delayed callback, so the owner's Update starts the next
        // task after the captor reappears.
        SupportBehavior.inst.AddCbAfter(sec, ()=> {
            isFinished = true;
            people.MeshActive(true);
        });
    }
}
