using UnityEngine;

public class PrisonerGoOutPrisonTask : BaseTask
{
    private PrisonerCom prisoner;
    private CityCom city;
    private PrisonCom prison;

    public PrisonerGoOutPrisonTask(PrisonerCom p, CityCom c)
    {
        prisoner = p;
        city = c;
        prison = city.prison;
    }

    public override void Enter()
    {
        base.Enter();
        prisoner.MoveTo(prison.outPos.position, ()=>
        {
            prisoner.Idle();
            prisoner.transform.rotation = prison.outPos.rotation;
            SupportBehavior.inst.AddCbAfter(1.0f, ()=>
            {
                EvtDispatcher.Trigger(Events.OnSmokeEff, prisoner.transform.position);
                Vector3 deadPos = MonoSingleton<CityCom>.inst.prisonerDeadPos.position;
                GameObject paintiff = MonoSingleton<CityCom>.inst.CreatePlaintiff(prison.outPos.position, false, prisoner.GetCurrentMesh());
                paintiff.GetComponent<PlaintiffCom>().MoveTo(deadPos, ()=>
                {
                    EvtDispatcher.Trigger(Events.DisposePeople, paintiff);
                });
                EvtDispatcher.Trigger(Events.DisposePeople, prisoner);
            });
        });
    }

    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
    }
}
