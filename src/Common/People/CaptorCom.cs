/*
 * Captor character with a working flag and a two-step job: walk to a drop-off point and vanish for
 * a while, then bring a criminal back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CaptorCom : BasePeopleCom
{
    public bool isWorking;

    public Vector3 GetFrontPos()
    {
        // One unit ahead along the direction it faces.
        return transform.position + transform.forward;
    }

    public bool IsFree()
    {
        return !isWorking;
    }

    public void SetIsWorking(bool isW)
    {
        isWorking = isW;
    }

    public void GoToAndTakeCrimerBack(EvtModel em,WaitingRoomQueueCom q,CaptorRoomCom r, Vector3 dp, float waitSec)
    {
        // Earlier tasks are exited and dropped, so the two new tasks run from index 0 in the order
        // they are added.
        RemoveAllTask();
        AddTask(new CaptorGoToDeadPosTask(this, dp, r, waitSec));
        AddTask(new CaptorTakeCriminalBackTask(this, em, q, r));
        StartCurrentTask();
    }
}
