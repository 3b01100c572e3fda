/*
 * Drives a torture room in the scene from its TortureRoomModel and pushes the model's object
 * levels into the inherited level display. It reacts to upgrade and unlock events only when their
 * data id and room id both match its own. A click opens either the unlock panel or the upgrade
 * panel. Free stations are found by scanning the inherited unlockable objects as TortureCom.
 */
using UnityEngine;

public class TortureRoomCom : BaseUnlockRoomCom {
    TortureRoomModel model;

    /// <summary>
    /// Must run before any event or click reaches this component, since the id, level and unlock
    /// queries all read model.
    /// </summary>
    public void SetModel(TortureRoomModel m) {
        model = m;
        OnRefreshObj();
    }
    
    void Start() {
        EvtDispatcher.AddListener(Events.OnItemUpgrade, OnItemUpgrade);
        EvtDispatcher.AddListener(Events.OnRoomUnlock, OnRoomUnlock);
    }
    void OnDestroy() {
        EvtDispatcher.RemoveListener(Events.OnItemUpgrade, OnItemUpgrade);
        EvtDispatcher.RemoveListener(Events.OnRoomUnlock, OnRoomUnlock);
    }
    #region IRoom implementation

    public override int GetDataId() {
        return model.GetDataId();
    }

    void OnRefreshObj() {

        SetObjLevels(model.GetObjLvs());
    }


    public override int GetId() {
        return model.GetId();
    }

    #endregion
    #region torture
    /// <summary>
    /// Returns the trigger point of the first free station in list order; with none free it logs an
    /// error and returns the room's own position.
    /// </summary>
    public Vector3 GetFreeTorturePosition () {
        for(int i=0;i < unlockableObjs.Count; i++) {
            // Each unlockable object must be a TortureCom, or this cast throws
            // InvalidCastException.
            TortureCom c = (TortureCom)unlockableObjs[i];
            if(IsTortureFree(c)) {
                return c.GetTriggerPos();
            }
        }
        Debug.LogError("No Free Torture!");
        return transform.position;
    }

    public bool IsTortureFree(TortureCom torture) {
        // A level of -1 excludes the station, as do an inactive object or a current occupant.
        return torture.gameObject.activeInHierarchy && torture.GetLv()>=0 && !torture.IsOccupied();
    }


    public bool HasFreeTorture() {
        for (int i = 0; i < unlockableObjs.Count; i++) {
            TortureCom c = (TortureCom)unlockableObjs[i];
            if (IsTortureFree(c)) {
                return true;
            }
        }
        return false;
    }

    public TortureCom GetFreeTorture() {
        for (int i = 0; i < unlockableObjs.Count; i++) {
            TortureCom c = (TortureCom)unlockableObjs[i];
            if (IsTortureFree(c)) {
                return c;
            }
        }
        return null;
    }

    public TortureCom GetTortureByPrisoner(PrisonerCom p) {
        for (int i = 0; i < unlockableObjs.Count; i++) {
            TortureCom c = (TortureCom)unlockableObjs[i];
            if (c.people == p) {
                return c;
            }
        }
        return null;
    }

    #endregion

    /// <summary>
    /// Args are (dataId, roomId, itemId), as sent by the room model's UpgradeItem; a match reruns
    /// OnClick to refresh the levels and reopen the panel.
    /// </summary>
    void OnItemUpgrade(object[] args) {
        int rid = GetId();
        int did = GetDataId();
        int iid = (int)args[0];
        int _rid = (int)args[1];

        if (rid == _rid && iid == did) {
            OnClick();
        }
    }

    void OnRoomUnlock(object[] args) {
        int rid = GetId();
        int did = GetDataId();
        int _did = (int)args[0];
        int _rid = (int)args[1];

        // Both ids must match, so another room that shares this data id ignores the event.
        if (rid == _rid && did == _did) {
            OnRefreshObj();
        }
    }

    public override void OnClick() {
        OnRefreshObj();
        if (this.IsUnlocked()) {
            AddUpgradePanel();
        } else {
            UnlockPanel.ShowUnlock(eUnlockType.TortureRoom, GetId(), OnUnlockSelf);
        }

        CityCom.inst.CameraFocusTo(cameraPos, true);

    }

    void OnUnlockSelf() {
        Mgr.uiMgr.Close<UnlockPanel> (true, false);
        AddUpgradePanel();
    }

    public override bool IsUnlocked() {
        return model.GetUnlock();
    }

    void AddUpgradePanel() {
        UpgradePanel uPanel = Mgr.uiMgr.Get<UpgradePanel>();
        if (uPanel == null) {
            uPanel = Mgr.uiMgr.Add<UpgradePanel>(true);
        }
        // The panel is reinitialised every time, so a panel that is already open also shows this
        // room's models and callbacks.
        uPanel.InitDatas(this.GetUpgradeModels(), OnShowUnlockObj, OnRefreshObj, OnClosePnl);
    }


    public void OnClosePnl() {
        CityCom.inst.CameraFocusTo(cameraPos, false);
        OnRefreshObj();
    }

    void OnShowUnlockObj(int index, bool show) {
        OnRefreshObj();
        // Runs after the refresh, so this visibility is the last one applied to the item's first
        // level object.
        unlockableObjs[index].levels[0].SetActive(show);
    }
}
