/*
 * Prisoner character built on the criminal. It holds its PrisonerModel, bed and bowl, and each
 * action replaces or extends the task list to walk to torture, dining or bed. Civilization points
 * go to the model; once the model reports its maximum, the prisoner drops every task and leaves
 * the prison toward the city.
 */
using UnityEngine;

public class PrisonerCom : CriminalCom
{
    public BedCom bed;
    public PrisonerModel model;
    public GameObject bowl;

    public void SetModel(PrisonerModel m)
    {
        model = m;
    }

    public void AddCiviValue(int v)
    {
        // model has to be set through SetModel first.
        model.AddCiviValue(v);
        if (model.IsCiviMax())
        {
            GoOutPrison();
        }
    }

    private void GoOutPrison()
    {
        RemoveAllTask();
        AddTask(new PrisonerGoOutPrisonTask(this, MonoSingleton<CityCom>.inst));
        StartCurrentTask();
    }

    public void Sleep(BedCom b)
    {
        ChangeState(new PrisonerSleepState(this, b));
    }

    public void GoToTorture(TortureCom torture, float sec)
    {
        RemoveAllTask();
        AddTask(new PrisonerGoToTortureTask(this, torture, sec));
        StartCurrentTask();
    }

    public void GoToEat(DiningHallCom diningHall)
    {
        // If no chair is free nothing changes and the current tasks carry on.
        ChairCom chair = diningHall.GetFreeChair();
        if (chair != null)
        {
            // The chair is claimed before the walk starts, so GetFreeChair does not hand it to
            // anyone else meanwhile.
            chair.Occupy(this);
            RemoveAllTask();
            AddTask(new PrisonerGoToDiningTask(this, diningHall, chair));
            StartCurrentTask();
        }
    }

    public void GoToBedAndSleep(BedCom bed)
    {
        // Unlike the other actions, this appends without clearing. The bed task starts now only if
        // it lands at currentTaskIndex; otherwise it waits its turn.
        AddTask(new PrisonerGoToBedAndSleepTask(this, bed));
        StartCurrentTask();
    }
}
