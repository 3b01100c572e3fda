/*
 * Walks a convicted person to the prison entrance. Within 1 unit the task finishes, the person
 * idles and faces the entrance, and after one second a prisoner replaces them. The replacement's
 * info is built from the room id, bed index, verdict and meshes, then created, saved to the
 * player, given a go-to-bed task and bound to the bed. Finally the original person is disposed.
 */
using UnityEngine;

public class PrisonerGoToEnterAndChangeClothTask : BaseTask
{
    private BasePeopleCom people;
    private Transform enterPos;
    private PrisonRoomCom room;
    private BedCom bed;
    private bool isRightJudge;
    private bool movingToBed = true;

    public PrisonerGoToEnterAndChangeClothTask(BasePeopleCom p, Transform e, PrisonRoomCom r, BedCom b, bool isRight)
    {
        people = p;
        enterPos = e;
        room = r;
        isRightJudge = isRight;
        bed = b;
    }

    public override void Enter()
    {
        base.Enter();
        people.MoveTo(enterPos.position);
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
        float dist = UnityExtension.DistanceXZ(people.transform.position, enterPos.position);
        if (dist < 1.0f)
        {
            isFinished = true;
            people.Idle();
            people.transform.rotation = enterPos.rotation;
            SupportBehavior.inst.AddCbAfter(1.0f, ()=>
            {
                EvtDispatcher.Trigger(Events.OnSmokeEff, people.transform.position);
                var pos = people.transform.position;
                var srcMesh = people.GetPrisonerMesh();
                var showMesh = people.GetCurrentMesh();
                // The bed index is looked up in this room, so the bed must belong to it.
                var prisonerInfo = PrisonerInfo.GetPrisonerInfo(room.GetId(), room.GetBedIndex(bed), isRightJudge, srcMesh, showMesh);
                EvtDispatcher.Trigger(Events.CreatePrisoner, pos, prisonerInfo);
                DataStatic.player.AddPrisonerInfo(prisonerInfo);
                // Takes the most recently created person as the prisoner produced by the
                // CreatePrisoner trigger just above.
                PrisonerCom pri = (PrisonerCom)MonoSingleton<CityCom>.inst.GetLastCreatedPeople();
                pri.AddTask(new PrisonerGoToBedAndSleepTask(pri, bed));
                pri.StartCurrentTask();
                bed.Occupy(pri);
                EvtDispatcher.Trigger(Events.DisposePeople, people);
            });
        }
    }
}
