/*
 * Runs the courtroom. Every half second it pulls the next person from the waiting queue when
 * nobody is on court and it is working. A click, once the occupant stands in place, opens
 * CourtPanel after a delay and zooms the camera. The panel's release or send-to-prison callbacks
 * decide who walks away and who a soldier escorts to the prison. onCourtPeople and follower are
 * the shared court state, and ReleaseAll clears it. OnTodayTimeFly switches working hours, which
 * also switches the waiting queue and captor room.
 */
using DG.Tweening;
using UnityEngine;

public class CourtCom : MonoBehaviour
{
	public BasePeopleCom onCourtPeople;

	public BasePeopleCom follower;

	public WaitingRoomQueueCom queue;

	public Transform standingPos;

	public Transform standingPosA;

	public Transform standingPosB;

	public MasterCom master;

	public StaffOfficerCom staffOfficer;

	public CaptorRoomCom room;

	public PrisonCom prison;

	public EvtModel currentEvt;

	public bool isWorkingTime = true;

	private float lastCheckTime;

	public Transform deadPos;

	public CourtModel model;

	public Transform cameraFocusPos;

	public SoldierCom soldierPrefab;

	public ParticleSystem hitEff;

	public System.Collections.Generic.List<Transform> soldierPos = new System.Collections.Generic.List<Transform>();
	public System.Collections.Generic.List<SoldierCom> soldiers = new System.Collections.Generic.List<SoldierCom>();

	private void Start()
	{
		EvtDispatcher.AddListener(Events.OnTodayTimeFly, OnTodayTimeFly);
		InitSoldiers();
	}

	private void InitSoldiers()
	{
		// One soldier is spawned per soldierPos entry, copying that slot's position and rotation.
		for (int i = 0; i < soldierPos.Count; i++)
		{
			GameObject obj = Object.Instantiate(soldierPrefab.gameObject);
			SoldierCom component = obj.GetComponent<SoldierCom>();
			obj.transform.position = soldierPos[i].position;
			obj.transform.rotation = soldierPos[i].rotation;
			soldiers.Add(component);
			component.SetBirthPos(soldierPos[i]);
		}
	}

	private void Update()
	{
		if (Time.time - lastCheckTime > 0.5f)
		{
			lastCheckTime = Time.time;
			// The queue is only advanced while the court is empty, so at most one person is on
			// court through this path.
			if (null == onCourtPeople && !queue.IsEmpty() && isWorkingTime)
			{
				PeopleEnter(queue.QueueMoveForward());
			}
		}
	}

	public bool IsWorking()
	{
		return isWorkingTime;
	}

	public void OnTodayTimeFly(object[] args)
	{
		// Stop and Resume run only when the working state actually changes, not on every tick.
		if (!MonoSingleton<ClockCom>.inst.IsWorkingTime(Const.GetCourtWorkingTime()))
		{
			if (isWorkingTime)
			{
				Stop();
			}
		}
		else if (!isWorkingTime)
		{
			Resume();
		}
	}

	private void Stop()
	{
		isWorkingTime = false;
		queue.SetIsWorking(working: false);
		room.SetIsWorking(w: false);
		// The occupant and follower are sent off, and the court is cleared. PeopleLeave tolerates
		// a null follower.
		if (null != onCourtPeople)
		{
			PeopleLeave(onCourtPeople);
			PeopleLeave(follower);
			ReleaseAll();
		}
	}

	private void Resume()
	{
		room.SetIsWorking(w: true);
		queue.SetIsWorking(working: true);
		isWorkingTime = true;
	}

	public void PeopleEnter(BasePeopleCom p)
	{
		onCourtPeople = p;
		onCourtPeople.MoveTo(standingPos.position);
	}

	public void PeopleEnter(BasePeopleCom p, BasePeopleCom f)
	{
		onCourtPeople = p;
		// The arrival callbacks read the onCourtPeople and follower fields when the person
		// arrives, not the p and f arguments.
		onCourtPeople.MoveTo(standingPosA.position, delegate
		{
			onCourtPeople.PlayAnim(Prisoner.Kneel);
		});
		follower = f;
		follower.MoveTo(standingPosB.position, delegate
		{
			follower.PlayAnim(Prisoner.Kneel);
		});
	}

	public void PeopleLeave(BasePeopleCom people)
	{
		// Every queued task is dropped and replaced by one walk to deadPos. A null person is
		// ignored.
		people?.RemoveAllTask();
		people?.AddTask(new GoToDeadTask(people, deadPos.position));
		people?.StartCurrentTask();
	}

	private void ReleaseAll()
	{
		onCourtPeople = null;
		follower = null;
	}

	public void PeopleGoToCaptor()
	{
		onCourtPeople.AddTask(new GoToCaptorTask(onCourtPeople, queue, room, currentEvt, deadPos.position));
		// Clearing the court right after queuing the captor task lets Update admit the next
		// person.
		ReleaseAll();
	}

	public bool HasPeople()
	{
		return null != onCourtPeople;
	}

	[EditorButton]
	private void OnClick()
	{
		// The occupant must be within 1 unit of its standing spot on the XZ plane, and no
		// CourtPanel may already be open. The occupant is cast to PlaintiffCom, so any other type
		// throws.
		if (IsPeopleInPos() && Mgr.uiMgr.Get<CourtPanel>() == null)
		{
			EvtModel evtModel = ((PlaintiffCom)onCourtPeople).evt;
			AddPanel(evtModel, onCourtPeople, follower, room.GetFreeCaptor());
			MonoSingleton<CityCom>.inst.CameraFocusTo(cameraFocusPos, focus: true);
			SoldierPlayAnim();
		}
	}

	private void SoldierPlayAnim()
	{
		for (int i = 0; i < soldiers.Count; i++)
		{
			// Only idle soldiers react, each with a random value between 2 and 3.
			if (soldiers[i].GetCurrentState() is BasePeopleIdleState)
			{
				soldiers[i].PlayStandAndKnockAnim(Random.Range(2f, 3f));
			}
		}
	}

	public bool IsPeopleInPos()
	{
		// With a follower present, the occupant is expected at standingPosA. Otherwise it is
		// expected at standingPos.
		if (null != follower)
		{
			return null != onCourtPeople && onCourtPeople.transform.position.DistanceXZ(standingPosA.position) < 1f;
		}
		return null != onCourtPeople && onCourtPeople.transform.position.DistanceXZ(standingPos.position) < 1f;
	}

	public Vector3 GetStandPos()
	{
		return standingPos.position;
	}

	public Quaternion GetStandRot()
	{
		return standingPos.rotation;
	}

	public void SwitchPeopleLayerToSearch(bool switchToSearch)
	{
		// The camera tagged SearchCamera is turned on or off and matched to the main camera's
		// size. The master, occupant and follower move to the "Search" layer or back to "Default".
		GameObject searchCamera = GameObject.FindGameObjectWithTag("SearchCamera");
		searchCamera.GetComponent<Camera>().enabled = switchToSearch;
		searchCamera.GetComponent<Camera>().orthographicSize = Camera.main.orthographicSize;
		string layerName = ((!switchToSearch) ? "Default" : "Search");
		master?.gameObject.SetAllLayer(LayerMask.NameToLayer(layerName));
		onCourtPeople?.gameObject.SetAllLayer(LayerMask.NameToLayer(layerName));
		follower?.gameObject.SetAllLayer(LayerMask.NameToLayer(layerName));
	}

	private void AddPanel(EvtModel evtModel, BasePeopleCom people, BasePeopleCom criminal, CaptorCom freeCap)
	{
		if (!(Mgr.uiMgr.Get<CourtPanel>() != null))
		{
			// After a one-second delay the panel reads the onCourtPeople and follower fields as
			// they are then. Callbacks are wired only when the occupant is a PlaintiffCom.
			SupportBehavior.inst.AddCbAfter(1f, delegate
			{
				CourtPanel courtPanel = Mgr.uiMgr.Add<CourtPanel>(isCache: true);
				if (people is PlaintiffCom)
				{
					courtPanel.SetPlanitiffAndCriminal(onCourtPeople, follower);
					courtPanel.InitEvt(evtModel);
					courtPanel.onReleaseCb = OnReleaseCriminal;
					courtPanel.onSendToPrisonCb = OnSendPeopleToPrison;
				}
			});
		}
	}

	private void OnReleaseCriminal(BasePeopleCom people)
	{
		PlayMasterAnim();
		ResetCamerOrth();
		BasePeopleCom happyMan = null;
		BasePeopleCom sadMan = null;
		// Releasing the follower makes the follower happy and the occupant fail. Otherwise both
		// salute.
		if (people == follower)
		{
			happyMan = follower;
			sadMan = onCourtPeople;
			sadMan.PlayAnim(People.Fail);
			happyMan.PlayAnim(People.Happy);
		}
		else
		{
			happyMan = onCourtPeople;
			sadMan = follower;
			happyMan.PlayAnim(People.Salute);
			sadMan.PlayAnim(People.Salute);
		}
		// The people are kept in locals because ReleaseAll clears the fields. They leave 2 and 2.5
		// seconds later, one after the other.
		ReleaseAll();
		SupportBehavior.inst.AddCbAfter(2f, delegate
		{
			PeopleLeave(happyMan);
		});
		SupportBehavior.inst.AddCbAfter(2.5f, delegate
		{
			PeopleLeave(sadMan);
		});
	}

	private void OnSendPeopleToPrison(BasePeopleCom p)
	{
		PlayMasterAnim();
		ResetCamerOrth();
		// p is the person being imprisoned, and the other party is the happy one.
		BasePeopleCom happyMan = ((p == onCourtPeople) ? follower : onCourtPeople);
		BasePeopleCom sadMan = ((p == onCourtPeople) ? onCourtPeople : follower);
		happyMan?.PlayAnim(People.Happy);
		sadMan.RemoveAllTask();
		sadMan.PlayAnim(People.Fail);
		ReleaseAll();
		SupportBehavior.inst.AddCbAfter(2f, delegate
		{
			SoldierCom freeSoldier = GetFreeSoldier();
			PeopleLeave(happyMan);
			if (null != freeSoldier && null != sadMan)
			{
				// The soldier walks to a point one unit from the prisoner, on the soldier's side.
				// For example, with the soldier at (0,0,5) and the prisoner at the origin, the
				// target is (0,0,1). If no soldier is free, nothing more is scheduled for the
				// prisoner here.
				freeSoldier.MoveTo(sadMan.transform.position + (freeSoldier.transform.position - sadMan.transform.position).normalized, delegate
				{
					prison.AddPeople(sadMan);
					freeSoldier.FollowPrisonerGoTo(prison.enterPos.position + new Vector3(0f, 0f, 1f));
				});
			}
		});
	}

	private void ResetCamerOrth()
	{
		MonoSingleton<CityCom>.inst.CameraFocusTo(null, focus: false);
	}

	private void PlayMasterAnim()
	{
		master.PlayCourtAnim();
		staffOfficer.PlayCourtAnim();
		PlayEff();
	}

	public void PlayEff()
	{
		// The hit effect plays 1.5 seconds after the master's animation starts.
		SupportBehavior.inst.AddCbAfter(1.5f, delegate
		{
			hitEff.Play();
		});
	}

	private void CriminalGoToPrison()
	{
		SoldierCom freeSoldier = GetFreeSoldier();
		if (null != freeSoldier)
		{
			// Here the occupant walks to within one unit of the soldier, and the court is cleared
			// only on arrival.
			onCourtPeople.MoveTo(freeSoldier.transform.position + (onCourtPeople.transform.position - freeSoldier.transform.position).normalized, delegate
			{
				prison.AddPeople(onCourtPeople);
				freeSoldier.FollowPrisonerGoTo(prison.enterPos.position + new Vector3(0f, 0f, 1f));
				ReleaseAll();
			});
		}
	}

	private SoldierCom GetFreeSoldier()
	{
		for (int i = 0; i < soldiers.Count; i++)
		{
			// The first soldier that reports being in position counts as free. Returns null if
			// none does.
			if (!soldiers[i].IsNotInPosition())
			{
				return soldiers[i];
			}
		}
		return null;
	}

	public void SetModel(CourtModel c)
	{
		model = c;
	}
}
