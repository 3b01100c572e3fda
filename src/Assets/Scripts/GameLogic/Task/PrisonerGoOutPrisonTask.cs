/*
 * Releases a prisoner. The prisoner walks to the prison exit, idles facing the exit's rotation,
 * and one second later a smoke effect plays. A plaintiff with the prisoner's normal mesh is
 * spawned at the exit and sent to the prisoner death position. The prisoner is then disposed and
 * its info removed from the last city model. The release count is incremented and saved, and
 * OnReleasePrisoner carries the new count.
 */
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
                GameObject paintiff = MonoSingleton<CityCom>.inst.CreatePlaintiff(prison.outPos.position, false, prisoner.model.info.normalMeshName);
                paintiff.GetComponent<PlaintiffCom>().AddTask(new GoToDeadTask(paintiff.GetComponent<PlaintiffCom>(), deadPos));
                EvtDispatcher.Trigger(Events.DisposePeople, prisoner);
                CityModel cityModel = DataStatic.player.GetLastCityModel();
                cityModel.info.prisoners.Remove(prisoner.model.info);
                // The count is read, incremented and written back before saving, e.g. 3 becomes 4,
                // and 4 is what the event carries.
                cityModel.SetReleasePrisonerNum(cityModel.GetCurrentReleasePrisonerNum() + 1);
                DataStatic.player.Save();
                EvtDispatcher.Trigger(Events.OnReleasePrisoner, cityModel.GetCurrentReleasePrisonerNum());
            });
        });
    }

    /// <summary>
    /// All work happens in the movement and timer callbacks, so polling adds nothing here.
    /// </summary>
    public override void ExcuteInGap()
    {
        base.ExcuteInGap();
    }
}
