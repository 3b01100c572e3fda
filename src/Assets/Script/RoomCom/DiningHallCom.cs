/*
 * Runs a dining hall room. Its id, data id and unlock state come from its DiningHallModel, so
 * SetModel must run before anything reads them. Its unlockable objects are tables, searched for
 * free chairs. Update polls the queue about once a second, and CheckQueue serves the head of the
 * queue no more often than OFFER_DINE_SEC, handing out bowls and playing the chef's cook
 * animation. Clicks and matching item-upgrade or room-unlock events refresh object levels from the
 * model and open either the upgrade panel or the unlock panel.
 */
using UnityEngine;

public class DiningHallCom : BaseUnlockRoomCom
{
    public QueueCom queue;
    public AnimCom chefAnim;

    float lastCheckTime;
    float lastOfferDineTime;
    public const float OFFER_DINE_SEC = 3f;

    public GameObject bowlPrefab;

    public DiningHallModel model;

    void Start() {
        EvtDispatcher.AddListener(Events.OnItemUpgrade, OnItemUpgrade);
        EvtDispatcher.AddListener(Events.OnRoomUnlock, OnRoomUnlock);
    }
    private void OnDestroy() {
        EvtDispatcher.RemoveListener(Events.OnItemUpgrade, OnItemUpgrade);
        EvtDispatcher.RemoveListener(Events.OnRoomUnlock, OnRoomUnlock);
    }
    public void SetModel(DiningHallModel diningModel) {
        model = diningModel;
        OnRefreshObj();
    }

    public override int GetId() {
        return model.GetId();
    }

    public override int GetDataId() {
        return model.GetDataId();
    }

    public override bool IsUnlocked() {
        return model.IsUnlocked();
    }

    /// <summary>
    /// Casts every unlockable object to TableCom, so a non-table entry throws. It returns the first
    /// free chair found in list order, or null.
    /// </summary>
    public ChairCom GetFreeChair() {
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            ChairCom com = ((TableCom)unlockableObjs[i]).GetFreeChair();
            if (com != null) return com;
        }
        return null;
    }
    public void AddToQueue(BasePeopleCom p) {
        queue.AddPeople(p);
    }
    private void Update() {
        if(Time.time - lastCheckTime > 1f) {
            lastCheckTime = Time.time;
            CheckQueue();
        }
    }

    /// <summary>
    /// Serving needs a non-empty queue, a head already in position, and more than 3 s since the
    /// last serve. With checks about a second apart, a serve at t=10 allows the next only at the
    /// first check after t=13.
    /// </summary>
    private void CheckQueue() {
        if (!queue.IsEmpty() &&
            queue.IsFirstPeopleInPosition() &&
            Time.time - lastOfferDineTime > OFFER_DINE_SEC) {
            lastOfferDineTime = Time.time;
            // The prisoner returned by the advance gets a bowl only if it has none. The new head,
            // if there is one, gets a bowl with no such check.
            PrisonerCom nowFirstPrisoner = (PrisonerCom)queue.QueueMoveForward();
            if(nowFirstPrisoner.bowl == null) {
                AddBowlToPeople(nowFirstPrisoner);
            }
            chefAnim.Play(Chief.Cook);
            PrisonerCom newFirstPrisoner = (PrisonerCom)queue.GetCurrentFirstPeople();
            if(newFirstPrisoner != null) AddBowlToPeople(newFirstPrisoner);
        }
    }

    void OnRefreshObj() {
        SetObjLevels(model.GetObjLvs());
    }

    /// <summary>
    /// Parents a new bowl to the left hand with a fixed local offset and rotation. It swaps the
    /// walk and idle animation names so later movement shows the bowl.
    /// </summary>
    void AddBowlToPeople(PrisonerCom prisoner) {
        GameObject bowl = GameObject.Instantiate(bowlPrefab);
        bowl.transform.SetParent(prisoner.leftHand);
        bowl.transform.localPosition = new Vector3(-0.1f, 0f, 0f);
        bowl.transform.localRotation = Quaternion.Euler(90f, 0f, 25f);

        prisoner.walkAnimName = Prisoner.WalkWithBowl;
        prisoner.idleAnimName = Prisoner.StandWithBowl;
        prisoner.bowl = bowl;
    }
    /// <summary>
    /// args[0] is the item data id and args[1] is the target room id. Both must match this room
    /// before OnClick re-runs the refresh, opens the panel and moves the camera.
    /// </summary>
    void OnItemUpgrade(object[] args) {
        int roomid = GetId();
        int dataid = GetDataId();
        int itemdataid = (int)args[0];
        int targetid = (int)args[1];
        if(roomid == targetid && itemdataid == dataid) {
            OnClick();
        }
    }
    void OnRoomUnlock(object[] args) {
        int roomid = GetId();
        int dataid = GetDataId();
        int itemdataid = (int)args[0];
        int targetid = (int)args[1];
        if(roomid == targetid && dataid == itemdataid) {
            OnRefreshObj();
        }
    }
    /// <summary>
    /// Refreshes first so the panel matches the model. An unlocked room opens the upgrade panel;
    /// otherwise the unlock panel opens with OnUnlockSelf as its success callback.
    /// </summary>
    public override void OnClick() {
        OnRefreshObj();
        if(IsUnlocked()) {
            AddUpgradePanel();
        } else {
            UnlockPanel.ShowUnlock(eUnlockType.DiningHall, GetId(), OnUnlockSelf);
        }
        CityCom.inst.CameraFocusTo(cameraPos, true);
    }
    /// <summary>
    /// Reuses an existing UpgradePanel if one is open, otherwise adds one.
    /// </summary>
    void AddUpgradePanel() {
        UpgradePanel panel = Mgr.uiMgr.Get<UpgradePanel>();
        if (panel == null)
        {
            panel = Mgr.uiMgr.Add<UpgradePanel>(true);
        }
        panel.InitDatas(GetUpgradeModels(), OnShowUnlockObj, OnRefreshObj, OnClosePnl);
    }

    /// <summary>
    /// Closes the unlock panel and opens the upgrade panel in its place.
    /// </summary>
    void OnUnlockSelf() {
        Mgr.uiMgr.Close<UnlockPanel>(true, false);
        AddUpgradePanel();
    }
    public void OnClosePnl() {
        CityCom.inst.CameraFocusTo(cameraPos, false);
        OnRefreshObj();
    }
    /// <summary>
    /// Refreshes before toggling, so the refresh cannot overwrite the visibility set on levels[0]
    /// of the chosen object.
    /// </summary>
    void OnShowUnlockObj(int index, bool show) {
        OnRefreshObj();
        unlockableObjs[index].levels[0].SetActive(show);
    }

}
