/*
 * Drives a whole city through the engine loop and checks the court flow: plaintiffs drumming and
 * queueing, a hearing whose panel choices jail or release someone, a captor fetching a criminal,
 * the clock and the court's working state, a walking guard, and newcomers being turned away. Each
 * test starts from GameHarness.StartCity and moves time forward with EngineLoop.RunUntil, RunFor,
 * RunRealtime or Step, so most checks are waits with a limit rather than immediate asserts.
 * Several tests disable the city component and then place people on the court, drum or queue by
 * hand. The helpers at the end read panel buttons and texts by hierarchy path under CourtPanel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CourtTests
{
    [Fact]
    public void PlaintiffsBeatTheDrumQueueAndStandInCourt()
    {
        var city = GameHarness.StartCity();
        // Every RunUntil sits inside Assert.True, so a condition that does not hold within its
        // limit fails the test at that point.
        Assert.True(EngineLoop.RunUntil(() => city.court.IsPeopleInPos(), 40f));
        var plaintiff = Assert.IsType<PlaintiffCom>(city.court.onCourtPeople);
        // The person in court carries event id 0, and its follower is the very object the court
        // holds, drawn with the thief1 mesh.
        Assert.Equal(0, plaintiff.evt.GetId());
        Assert.Same(plaintiff.follower, city.court.follower);
        Assert.Equal("thief1", plaintiff.follower.GetCurrentMesh());
        // The next event, id 1, goes to the drum and must be seen drumming; in the queue that
        // person then stands first, with a CriminalCom right behind.
        Assert.True(EngineLoop.RunUntil(() => city.drum.IsOccupied() && city.drum.people.anim.IsPlaying("PeopleDrumming"), 20f));
        Assert.Equal(1, city.drum.people.evt.GetId());
        Assert.True(EngineLoop.RunUntil(() => city.queue.peoples.Count >= 2, 20f));
        Assert.Equal(1, city.queue.peoples[0].evt.GetId());
        Assert.IsType<CriminalCom>(city.queue.peoples[1]);

        // An event with an empty PlaintiffModel is fed to the private AddPlaintiffByEvt through
        // reflection; the last created person must then be a CriminalCom that has a task after one
        // 0.02 step.
        var alone = new EvtModel(new EvtData { CriminalModel = "thief1", PlaintiffModel = "" });
        typeof(CityCom).GetMethod("AddPlaintiffByEvt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(city, new object[] { alone });
        var criminal = Assert.IsType<CriminalCom>(city.GetLastCreatedPeople());
        EngineLoop.Step(0.02f);
        Assert.NotNull(criminal.GetCurrentTask());
    }

    [Fact]
    public void HearingJailsTheCriminalInAFreeBed()
    {
        var city = GameHarness.StartCity();
        Assert.True(EngineLoop.RunUntil(() => city.court.IsPeopleInPos(), 40f));
        var criminal = city.court.follower;
        // No step runs between the OnClick message and the StandKnock check, so the soldiers'
        // animation must start on the click itself.
        city.court.SendMessage("OnClick");
        var soldiers = city.court.soldiers;
        Assert.All(soldiers, s => Assert.True(s.anim.IsPlaying(Soldier.StandKnock)));
        Assert.True(EngineLoop.RunUntil(() => Mgr.uiMgr.Get<CourtPanel>() != null, 10f));
        // The confirm button appears some time after the panel, so this polls in 0.1 RunRealtime
        // steps, at most 100; if it never shows, the Txt calls below fail on the null Find result.
        for (int i = 0; i < 100 && Button("ConfirmBtn") == null; i++)
        {
            EngineLoop.RunRealtime(0.1f);
        }
        Assert.Equal("李四押入大牢", Txt("CourtPanel/Root/Btns/ConfirmBtn/ConfirmBtnTxt"));
        Assert.Equal("李四有何要说", Txt("CourtPanel/Root/Btns/CancelBtn/CancelBtnTxt"));
        // Only dialog children named LeftDialog(Clone) are read, in child order, so the two lines
        // must be two separate dialogs.
        Assert.Equal(new[] { "大人，<color=red>李四</color>偷了我家的鸡！", "还把鸡毛扔在我家门口" }, Dialogs("LeftDialog(Clone)"));
        Button("ConfirmBtn").onClick.Invoke();
        // Confirming closes the panel before any step and sets the master clapping while the staff
        // officer sits.
        Assert.Null(Mgr.uiMgr.Get<CourtPanel>());
        Assert.True(city.court.master.anim.IsPlaying("MasterClapping"));
        Assert.True(city.court.staffOfficer.anim.IsPlaying("ShiYeSitting"));
        var door = city.prison.enterPos.position;
        Assert.True(EngineLoop.RunUntil(() => criminal.GetCurrentTask() is PrisonerGoToEnterAndChangeClothTask, 10f));
        // The escort is checked on the XZ plane only: some soldier within 1.5 of the prison door
        // and the criminal within 1.
        Assert.True(EngineLoop.RunUntil(() => soldiers.Any(s => s.transform.position.DistanceXZ(door) < 1.5f) && criminal.transform.position.DistanceXZ(door) < 1f, 10f));
        Assert.True(EngineLoop.RunUntil(() => DataStatic.player.cities[0].info.prisoners.Count == 1, 5f));
        var info = DataStatic.player.cities[0].info.prisoners[0];
        // The record puts the prisoner in room 0, bed 0, and keeps both meshes: prisoner1 while
        // jailed and thief1, the mesh it had in court.
        Assert.Equal((0, 0, "prisoner1", "thief1"), (info.prisonRoomId, info.prisonBedId, info.prisonerMeshName, info.normalMeshName));
        // Waits for the criminal to be destroyed; a destroyed UnityEngine.Object compares equal to
        // null.
        Assert.True(EngineLoop.RunUntil(() => criminal == null, 2f));
        var prisoner = Assert.Single(city.prison.peoples.OfType<PrisonerCom>());
        var bed = city.prison.prisonRooms[0].unlockableObjs[0];
        Assert.Same(prisoner, ((BedCom)bed).people);
        Assert.True(EngineLoop.RunUntil(() => prisoner.GetCurrentState() is PrisonerSleepState, 20f));
        Assert.True(city.court.master.anim.IsPlaying("MasterSitting"));
        Assert.True(EngineLoop.RunUntil(() => soldiers.All(s => !s.IsNotInPosition() && s.IsIdle()), 10f));

        // Starting again with keepSave keeps the single prisoner record and fills the same bed
        // with a PrisonerCom again.
        var again = GameHarness.StartCity(keepSave: true);
        Assert.Single(DataStatic.player.cities[0].info.prisoners);
        Assert.IsType<PrisonerCom>(((BedCom)again.prison.prisonRooms[0].unlockableObjs[0]).people);
    }

    [Fact]
    public void CaptorGoesOutAndBringsBackACriminalForCourt()
    {
        var city = GameHarness.StartCity();
        Assert.True(EngineLoop.RunUntil(() => city.court.IsPeopleInPos(), 40f));
        // The city is disabled and run for 1.5 before the plaintiff on court is sent to the captor
        // room by hand.
        city.enabled = false;
        EngineLoop.RunFor(1.5f);
        var plaintiff = city.court.onCourtPeople;
        var captor = city.captorRoom.captors[0];
        city.court.PeopleGoToCaptor();
        Assert.True(EngineLoop.RunUntil(() => plaintiff.GetCurrentTask() is GoToCaptorTask, 2f));
        // While out, the captor stays flagged as working and is missing from the captors list; it
        // must be back in the list and idle once the fetched CriminalCom is queued or on court.
        Assert.True(captor.isWorking);
        Assert.True(EngineLoop.RunUntil(() => !city.captorRoom.captors.Contains(captor), 10f));
        Assert.True(EngineLoop.RunUntil(() => plaintiff == null, 20f));
        int before = city.peoples.Count;
        Assert.True(EngineLoop.RunUntil(() => city.peoples.Count > before, 30f));
        var criminal = Assert.IsType<CriminalCom>(city.GetLastCreatedPeople());
        Assert.True(EngineLoop.RunUntil(() => city.queue.IsInsde(criminal) || city.court.onCourtPeople == criminal, 5f));
        Assert.True(EngineLoop.RunUntil(() => !captor.isWorking, 20f));
        Assert.Contains(captor, city.captorRoom.captors);

        // With every captor marked working, a plaintiff sent to the captor room gets GoToDeadTask
        // after one 0.02 step.
        city.captorRoom.captors.ForEach(c => c.SetIsWorking(true));
        var late = city.CreatePlaintiff(city.court.standingPos.position, false, "man1").GetComponent<PlaintiffCom>();
        city.court.onCourtPeople = late;
        city.court.PeopleGoToCaptor();
        EngineLoop.Step(0.02f);
        Assert.IsType<GoToDeadTask>(late.GetCurrentTask());
    }

    [Fact]
    public void ClockAddsTenMinutesASecondAndTheCourtWorksAllDay()
    {
        var city = GameHarness.StartCity();
        var times = new List<DayTime>();
        EvtDispatcher.AddListener(Events.OnTodayTimeFly, a => times.Add((DayTime)a[0]));
        var clock = MonoSingleton<ClockCom>.inst;
        // Ten minutes a second from 250 gives ticks at 260, 270 and 280 within 3.05, expected as
        // the pairs (2,20), (2,30) and (2,40).
        clock.minTotalToday = 250;
        EngineLoop.RunFor(3.05f);
        Assert.Equal(new[] { (2, 20), (2, 30), (2, 40) }, times.Select(t => (t.hour, t.min)));
        // 1430 plus one tick of ten is 1440, a full day, so after one second the count has wrapped
        // to 0.
        clock.minTotalToday = 1430;
        EngineLoop.RunFor(1f);
        Assert.Equal(0, clock.minTotalToday);
        Assert.True(city.court.IsWorking());
        // Stopping the court stops the queue, drum and captor room at once; one second later all
        // four work again.
        city.court.SendMessage("Stop");
        Assert.False(city.queue.IsWorking() || city.drum.IsWorking() || city.captorRoom.IsWorking());
        EngineLoop.RunFor(1f);
        Assert.True(city.court.IsWorking() && city.queue.IsWorking() && city.drum.IsWorking() && city.captorRoom.IsWorking());
    }

    [Fact]
    public void GuardWalksItsWaypointsAndTheCourtSits()
    {
        var city = GameHarness.StartCity();
        var ctrl = Object.FindObjectOfType<WalkingGuardCtrlCom>();
        Assert.True(city.court.master.anim.IsPlaying("MasterSitting"));
        Assert.True(city.court.staffOfficer.anim.IsPlaying("MasterSitting"));
        // The guard must start walking within 5, reach waypoint 1 within 0.6 on the XZ plane, then
        // return to waypoint 0 within 15.
        Assert.True(EngineLoop.RunUntil(() => ctrl.guard.anim.IsPlaying(Soldier.Walk), 5f));
        Assert.True(EngineLoop.RunUntil(() => ctrl.guard.transform.position.DistanceXZ(ctrl.waypoints[1].position) < 0.6f, 5f));
        Assert.True(EngineLoop.RunUntil(() => ctrl.guard.transform.position.DistanceXZ(ctrl.waypoints[0].position) < 0.6f, 15f));
    }

    [Fact]
    public void BusyDrumFullQueueOrClosedCourtSendNewcomersAway()
    {
        var city = GameHarness.StartCity();
        city.enabled = false;
        var other = Newcomer(city);
        city.drum.Occupy(other);
        // With the drum occupied, the task chosen at StartCurrentTask is already GoToDeadTask,
        // with no step run.
        Assert.IsType<GoToDeadTask>(Newcomer(city).GetCurrentTask());
        city.drum.Release();
        // Five entries, the same person five times, fill the queue and turn a newcomer away; with
        // one removed, four remain and the newcomer is let in and takes the drum.
        for (int i = 0; i < 5; i++)
        {
            city.queue.peoples.Add(other);
        }
        Assert.IsType<GoToDeadTask>(Newcomer(city).GetCurrentTask());
        city.queue.peoples.RemoveAt(0);
        var comer = Newcomer(city);
        Assert.IsType<GoToDrumAndHitTask>(comer.GetCurrentTask());
        Assert.Same(comer, city.drum.people);
        city.queue.peoples.Clear();
        city.drum.Release();
        // A drum that is not working turns newcomers away, and shutting the queue empties it and
        // sends its people off.
        city.drum.SetIsWorking(false);
        Assert.IsType<GoToDeadTask>(Newcomer(city).GetCurrentTask());
        city.drum.SetIsWorking(true);
        city.queue.peoples.Add(other);
        city.queue.SetIsWorking(false);
        Assert.Empty(city.queue.peoples);
        Assert.IsType<GoToDeadTask>(other.GetCurrentTask());
    }

    /// <summary>
    /// Creates a man1 plaintiff at the passer birth point and starts its drum task at once, so the
    /// returned task shows the choice made without any engine step.
    /// </summary>
    private static PlaintiffCom Newcomer(CityCom city)
    {
        var p = city.CreatePlaintiff(city.passerBirthPos.position, false, "man1").GetComponent<PlaintiffCom>();
        p.AddTask(new GoToDrumAndHitTask(p, city.drum, city.queue, city.passerDeadPos));
        p.StartCurrentTask();
        return p;
    }

    [Fact]
    public void EachEventTypesChoicesJailOrReleaseTheRightOne()
    {
        var city = GameHarness.StartCity();
        city.enabled = false;
        city.queue.peoples.Clear();
        // Each case returns the two button labels read before the last press and the mesh of the
        // new prisoner, or released: thief1 means the criminal was jailed, man1 the plaintiff.
        Assert.Equal(("李四押入大牢|李四有何要说", "thief1"), Hear(city, Evt(1, "0-1", "1-1"), "ConfirmBtn"));
        Assert.Equal(("押|放", "released"), Hear(city, Evt(1, "0-1", "1-1"), "CancelBtn", "CancelBtn"));
        Assert.Equal(("问|退", "released"), Hear(city, Evt(3, "0-1", "0-0"), "CancelBtn"));
        Assert.Equal(("押|放", "man1"), Hear(city, Evt(3, "0-1", "0-0"), "ConfirmBtn", "CancelBtn"));
        Assert.Equal(("押|放", "released"), Hear(city, Evt(3, "1-0", "0-1"), "ConfirmBtn", "ConfirmBtn"));
    }

    private static EvtData Evt(int type, string f0, string f1)
    {
        // Info arrays stay empty; Selections and SelectionsR2 label the two rounds, and
        // SelectionFunction takes the two codes each case passes in.
        var none = new string[0];
        return new EvtData { EvtType = type, CriminalName = "李四", PlaintiffName = "张三", CriminalInfos = none, PlaintiffInfos = none, CriminalInfosR2 = none, PlaintiffInfosR2 = none, Selections = new[] { "1问", "0退" }, SelectionsR2 = new[] { "0放", "1押" }, SelectionFunction = new[] { f0, f1 } };
    }

    private static (string, string) Hear(CityCom city, EvtData data, params string[] presses)
    {
        var court = city.court;
        var p = city.CreatePlaintiff(court.standingPosA.position, false, "man1").GetComponent<PlaintiffCom>();
        var go = Object.Instantiate(city.criminalPrefab, court.standingPosB.position, Quaternion.identity);
        go.SetActive(true);
        var c = go.GetComponent<CriminalCom>();
        c.SetMeshName("thief1");
        p.evt = new EvtModel(data);
        p.follower = c;
        (court.onCourtPeople, court.follower) = (p, c);
        court.SendMessage("OnClick");
        Assert.True(EngineLoop.RunUntil(() => Button("ConfirmBtn") != null, 2f));
        string shown = "";
        foreach (var press in presses)
        {
            shown = Txt("CourtPanel/Root/Btns/ConfirmBtn/ConfirmBtnTxt") + "|" + Txt("CourtPanel/Root/Btns/CancelBtn/CancelBtnTxt");
            Button(press).onClick.Invoke();
        }
        var prisoners = DataStatic.player.cities[0].info.prisoners;
        int before = prisoners.Count;
        // Both people must be destroyed and 3 more run before the prisoner list is compared with
        // its count from before; an entry at that old count is the new prisoner.
        Assert.True(EngineLoop.RunUntil(() => p == null && c == null, 20f));
        EngineLoop.RunFor(3f);
        return (shown, prisoners.Count > before ? prisoners[before].normalMeshName : "released");
    }

    private static Button Button(string name)
    {
        // The ?. turns a missing button into null, so this doubles as a wait condition; Txt has no
        // such guard.
        return GameObject.Find("CourtPanel/Root/Btns/" + name)?.GetComponent<Button>();
    }

    private static string Txt(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    private static string[] Dialogs(string name)
    {
        // Collects the texts of direct children of DialogContainer with the given name, keeping
        // child order.
        var container = GameObject.Find("CourtPanel/Root/DialogContainer").transform;
        var texts = new List<string>();
        for (int i = 0; i < container.childCount; i++)
        {
            var child = container.GetChild(i);
            if (child.name == name)
            {
                texts.Add(child.GetComponent<CourtPanelDialogCom>().dialogTxt.text);
            }
        }
        return texts.ToArray();
    }
}
