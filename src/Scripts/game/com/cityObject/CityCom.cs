/*
 * Controls the city scene and tracks the people it spawns in the shared peoples list. SetModel
 * passes the city model to the prison, court, captor room and waiting queue, resets the clock,
 * recreates saved prisoners and opens the UI. Every five seconds Update spawns a plaintiff and/or
 * criminal from one of five rotating events, each with a task chain toward the drum, queue and
 * court. Event handlers registered in Start create criminals and prisoners, show smoke and dispose
 * of people, and each one adds to or removes from peoples.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CityCom : MonoSingleton<CityCom>
{
	public List<BasePeopleCom> peoples = new List<BasePeopleCom>();

	public ClockCom clock;

	public MainPanel pnl;

	public Transform drumPos;

	public Transform courtPos;

	public Transform passerBirthPos;

	public Transform passerDeadPos;

	public Transform prisonerDeadPos;

	public WaitingRoomQueueCom queue;

	public CourtCom court;

	public DrumCom drum;

	public PrisonCom prison;

	public CaptorRoomCom captorRoom;

	private float ctrlCheckGap = 5f;

	private float maxPeople = 15f;

	private float lastCheckTime;

	private float lastCameraOth = 15f;

	public GameObject peoplePrefab;

	public GameObject criminalPrefab;

	public GameObject prisonerPrefab;

	public GameObject soldierPrefab;

	public GameObject copPrefab;

	private CityModel cityModel;

	private int evtId;

	private void Start()
	{
		EvtDispatcher.AddListener(Events.DisposePeople, DisposePeople);
		EvtDispatcher.AddListener(Events.CreateCrimer, CreateCriminal);
		// The explicit Action<object[]> chooses the event-handler overload of CreatePrisoner, not
		// the PrisonerModel one. Removal works with a new delegate because delegates compare equal
		// by target and method.
		EvtDispatcher.AddListener(Events.CreatePrisoner, new Action<object[]>(CreatePrisoner));
		EvtDispatcher.AddListener(Events.OnTodayTimeFly, OnTodayMin);
		EvtDispatcher.AddListener(Events.OnSmokeEff, OnSmokeEff);
	}

	private void OnDestroy()
	{
		EvtDispatcher.RemoveListener(Events.DisposePeople, DisposePeople);
		EvtDispatcher.RemoveListener(Events.CreateCrimer, CreateCriminal);
		EvtDispatcher.RemoveListener(Events.CreatePrisoner, new Action<object[]>(CreatePrisoner));
		EvtDispatcher.RemoveListener(Events.OnTodayTimeFly, OnTodayMin);
		EvtDispatcher.RemoveListener(Events.OnSmokeEff, OnSmokeEff);
	}

	public void SetModel(CityModel c)
	{
		cityModel = c;
		// InitPrison runs before InitPrisoners, which asks the prison for free rooms and beds.
		InitPrison();
		InitCourt();
		InitCapRoom();
		InitQueue();
		InitClock();
		InitPrisoners();
		InitUI();
	}

	private void InitPrisoners()
	{
		for (int i = 0; i < cityModel.prisoners.Count; i++)
		{
			CreatePrisoner(cityModel.prisoners[i]);
		}
	}

	private void InitClock()
	{
		MonoSingleton<ClockCom>.inst.minTotalToday = 0;
	}

	private void InitUI()
	{
		pnl = Mgr.uiMgr.Add<MainPanel>(isCache: true);
		TopPanel.Add(showCoin: true, showGem: true, showPrisonTarget: true);
	}

	private void InitPrison()
	{
		prison.SetModel(cityModel.prison);
	}

	private void InitCourt()
	{
		court.SetModel(cityModel.court);
	}

	private void InitCapRoom()
	{
		captorRoom.SetModel(cityModel.capRoom);
	}

	private void InitQueue()
	{
		queue.SetUnlockedSeatNum(cityModel.GetWaitingRoomSeats());
	}

	private void Update()
	{
		// Spawning is throttled to one attempt per ctrlCheckGap, 5 seconds.
		if (Time.time - lastCheckTime > ctrlCheckGap)
		{
			lastCheckTime = Time.time;
			AddPeople();
		}
	}

	private void AddPeople()
	{
		// The cap counts everyone in peoples, including criminals and prisoners, not just
		// plaintiffs.
		if (peoples.Count < maxPeople)
		{
			EvtModel evtModelById = DataStatic.player.GetEvtModelById(evtId);
			// evtId cycles 0, 1, 2, 3, 4 and then back to 0, so consecutive spawns rotate through
			// five events.
			evtId++;
			if (evtId >= 5)
			{
				evtId = 0;
			}
			AddPlaintiffByEvt(evtModelById);
		}
	}

	public GameObject CreatePlaintiff(Vector3 pos, bool isRandom, string meshName = "")
	{
		GameObject plaintiffGo = UnityEngine.Object.Instantiate(peoplePrefab, pos, Quaternion.identity);
		PlaintiffCom plaintiffCom = plaintiffGo.GetComponent<PlaintiffCom>();
		if (isRandom)
		{
			plaintiffCom.RandomSelectMesh();
		}
		else
		{
			plaintiffCom.SetMeshName(meshName);
		}
		plaintiffGo.SetActive(value: true);
		return plaintiffGo;
	}

	private void AddPlaintiffByEvt(EvtModel evt)
	{
		string plaintiffModelStr = evt.GetPlaintiffModelStr();
		string criminalModelStr = evt.GetCriminalModelStr();
		PlaintiffCom plaintiffCom = null;
		if (!string.IsNullOrEmpty(plaintiffModelStr))
		{
			// Any model string containing "random" gives a random mesh. Otherwise the string
			// itself is used as the mesh name.
			GameObject plaintiffGo = CreatePlaintiff(passerBirthPos.position, plaintiffModelStr.IndexOf("random") >= 0, plaintiffModelStr);
			plaintiffCom = plaintiffGo.GetComponent<PlaintiffCom>();
			plaintiffCom.evt = evt;
			peoples.Add(plaintiffCom);
			SetPeopleAsPlaintiff(plaintiffCom);
		}
		if (string.IsNullOrEmpty(criminalModelStr))
		{
			return;
		}
		GameObject criminalGo = UnityEngine.Object.Instantiate(criminalPrefab, passerBirthPos.position, Quaternion.identity);
		CriminalCom criminalCom = criminalGo.GetComponent<CriminalCom>();
		peoples.Add(criminalCom);
		if (criminalModelStr.IndexOf("random") >= 0)
		{
			criminalCom.RandomSelectMesh();
		}
		else
		{
			criminalCom.SetMeshName(criminalModelStr);
		}
		criminalCom.evt = evt;
		criminalGo.SetActive(value: true);
		// A criminal with no plaintiff walks the queue and court on its own. With a plaintiff, it
		// becomes the plaintiff's follower and, one second later, is told to follow the plaintiff
		// to court.
		if (plaintiffCom == null)
		{
			SetPeopleAsCriminal(criminalCom, evt);
			return;
		}
		plaintiffCom.follower = criminalCom;
		SupportBehavior.inst.AddCbAfter(1f, delegate
		{
			SetSecondPlaintiffFollowFirstOne(criminalCom, plaintiffCom);
		});
	}

	private void SetPeopleAsPlaintiff(BasePeopleCom people)
	{
		// Tasks run in the order added: hit the drum, join the waiting queue, then enter the
		// court.
		people.AddTask(new GoToDrumAndHitTask(people, drum, queue, passerDeadPos));
		people.AddTask(new GoToQueueTask(people, queue, court));
		people.AddTask(new GoToCourtTask(people, court));
		people.StartCurrentTask();
	}

	private void SetSecondPlaintiffFollowFirstOne(BasePeopleCom second, BasePeopleCom first)
	{
		second.AddTask(new PlaintiffFollowFirstGoToCourtTask(second, first, court.queue, court));
		second.StartCurrentTask();
	}

	private void SetPeopleAsCriminal(BasePeopleCom people, EvtModel evt)
	{
		people.evt = evt;
		people.AddTask(new GoToQueueTask(people, queue, court));
		people.AddTask(new GoToCourtTask(people, court));
	}

	private void CreatePrisoner(PrisonerModel prisonerModel)
	{
		// Nothing is spawned when the prison has no free room.
		if (!(prison.GetFreeRoom() == null))
		{
			int bedQueueIndex = prisonerModel.GetBedQueueIndex();
			int roomQueueIndex = prisonerModel.GetRoomQueueIndex();
			BedCom bedById = GetBedById(roomQueueIndex, bedQueueIndex);
			Vector3 position = bedById.triggerPos.position;
			// This fires the CreatePrisoner event, which this class handles by instantiating a
			// prisoner at the bed's trigger position. The next line relies on that prisoner being
			// the last entry in peoples.
			EvtDispatcher.Trigger(Events.CreatePrisoner, position, prisonerModel.info);
			PrisonerCom prisonerCom = (PrisonerCom)GetLastCreatedPeople();
			prisonerCom.AddTask(new PrisonerGoToBedAndSleepTask(prisonerCom, bedById));
			prisonerCom.StartCurrentTask();
			// The bed is marked occupied by the new prisoner after its go-to-bed task has started.
			bedById.Occupy(prisonerCom);
		}
	}

	private BedCom GetBedById(int rid, int bid)
	{
		return prison.GetBedById(rid, bid);
	}

	private void DisposePeople(object[] args)
	{
		// args[0] must be a BasePeopleCom. Prisoners are also removed from the prison before the
		// GameObject is destroyed.
		BasePeopleCom basePeopleCom = (BasePeopleCom)args[0];
		peoples.Remove(basePeopleCom);
		if (basePeopleCom is PrisonerCom)
		{
			prison.RemovePeople((PrisonerCom)basePeopleCom);
		}
		UnityEngine.Object.Destroy(basePeopleCom.gameObject);
	}

	private void CreateCriminal(object[] args)
	{
		// Expects args as [EvtModel, Vector3 spawn position].
		EvtModel evt = (EvtModel)args[0];
		Vector3 position = (Vector3)args[1];
		GameObject criminalGo = UnityEngine.Object.Instantiate(criminalPrefab, position, Quaternion.identity);
		peoples.Add(criminalGo.GetComponent<CriminalCom>());
		criminalGo.transform.position = position;
		criminalGo.SetActive(value: true);
		criminalGo.GetComponent<CriminalCom>().RandomSelectMesh();
		SetPeopleAsCriminal(criminalGo.GetComponent<BasePeopleCom>(), evt);
	}

	private void CreatePrisoner(object[] args)
	{
		// Expects args as [Vector3 position, PrisonerInfo]. The new prisoner is tracked both in
		// peoples and in prison.peoples.
		Vector3 position = (Vector3)args[0];
		PrisonerInfo info = (PrisonerInfo)args[1];
		GameObject prisonerGo = UnityEngine.Object.Instantiate(prisonerPrefab, position, Quaternion.identity);
		peoples.Add(prisonerGo.GetComponent<PrisonerCom>());
		prisonerGo.transform.position = position;
		prisonerGo.SetActive(value: true);
		prisonerGo.GetComponent<PrisonerCom>().SetModel(new PrisonerModel(info));
		prisonerGo.GetComponent<PrisonerCom>().SetMeshName(info.prisonerMeshName);
		prison.peoples.Add(prisonerGo.GetComponent<PrisonerCom>());
	}

	public BasePeopleCom GetLastCreatedPeople()
	{
		// Returns the most recently added person. The list must not be empty.
		return peoples[peoples.Count - 1];
	}

	private void OnTodayMin(object[] args)
	{
	}

	private void OnSmokeEff(object[] args)
	{
		Vector3 position = (Vector3)args[0];
		Mgr.effectMgr.CreateEffect(Effects.SMOKE_EFF, position, autoDestroy: true, 2f);
	}

	/// <summary>
	/// Focusing zooms to orthographic size 10 and moves the camera to the target. Unfocusing only
	/// restores the size; the camera position is not restored. For example, at size 15 focusing
	/// stores 15 and zooms to 10, and unfocusing tweens back to 15. If the size is already 10, the
	/// stored value is kept from before. When focus is false, cameraFocusPos is never read, so null
	/// is allowed.
	/// </summary>
	public void CameraFocusTo(Transform cameraFocusPos, bool focus)
	{
		if (focus)
		{
			if (Camera.main.orthographicSize != 10f)
			{
				lastCameraOth = Camera.main.orthographicSize;
				Camera.main.DOOrthoSize(10f, 0.5f);
			}
			Camera.main.gameObject.transform.DOMove(cameraFocusPos.position, 0.5f);
		}
		else
		{
			Camera.main.DOOrthoSize(lastCameraOth, 0.5f);
		}
	}
}
