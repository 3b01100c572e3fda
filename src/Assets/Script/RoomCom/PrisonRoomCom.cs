/*
 * Runs one prison cell. Id, data id and unlock state come from its PrisonRoomModel, and its
 * unlockable objects, beds among them, get their levels from the model. A bed counts as free when
 * it is unoccupied, active in the hierarchy and at level zero or above. A bed counts as used when
 * it is occupied and meets the same two other conditions. PrisonCom relies on these queries to
 * place and remove prisoners and to choose rooms for dialogue. Clicks and matching upgrade or
 * unlock events refresh the objects and open the upgrade or unlock panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrisonRoomCom : BaseUnlockRoomCom
{
    public GameObject door;
    public PrisonRoomModel model;
    private void Start() {
        EvtDispatcher.AddListener(Events.OnItemUpgrade, OnItemUpgrade);
        EvtDispatcher.AddListener(Events.OnRoomUnlock, OnRoomUnlock);
    }

    private void OnDestroy() {
        EvtDispatcher.RemoveListener(Events.OnItemUpgrade, OnItemUpgrade);
        EvtDispatcher.RemoveListener(Events.OnRoomUnlock, OnRoomUnlock);
    }
    /// <summary>
    /// Also copies the model id into the base id field before refreshing object levels.
    /// </summary>
    public void SetModel(PrisonRoomModel m) {
        model = m;
        id = model.GetId();
        OnRefreshObj();
    }

    public override bool IsUnlocked() {
        return model.IsUnlocked();
    }
    public override int GetDataId() {
        return model.GetDataId();
    }

    public override int GetId() {
        return model.GetId();
    }
    /// <summary>
    /// Counts only BedCom entries that pass IsBedFree; other unlockable objects are ignored.
    /// </summary>
    public int GetAvailbleBedNum() {
        int count = 0;
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            if(unlockableObjs[i] is BedCom) {
                BedCom bed = (BedCom)unlockableObjs[i];
                if (IsBedFree(bed)) {
                    count++;
                }
            }
            
        }
        return count;
    }
    /// <summary>
    /// Returns the trigger point of the first free bed. With none, it logs an error and falls back
    /// to the room's own position.
    /// </summary>
    public Vector3 GetFreeBedPosition() {
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            if(unlockableObjs[i] is BedCom) {
                BedCom bed = (BedCom)unlockableObjs[i];
                if (IsBedFree(bed)) {
                    return bed.GetTriggerPos();
                }
            }
        }
        Debug.LogError("No Free Bed!");
        return transform.position;
    }

    /// <summary>
    /// Picks one random used bed, removes it from the list, then picks a second. A talk starts only
    /// when at least two beds are in use.
    /// </summary>
    public void StartTalkBetweenTwoPrisoners() {
        List<BedCom> beds = GetUsedBeds();
        BedCom bed1 = RandomUtils.GetRand<BedCom>(beds);
        PrisonerCom p1 = (PrisonerCom)(bed1?.people);
        if (beds.Count > 1)
        {
            beds.Remove(bed1);
            PrisonerCom p2 = (PrisonerCom)RandomUtils.GetRand<BedCom>(beds).people;
            PrisonerTalkCtrl.MakePrisonerTalk(p1, p2);

        }
    }

    /// <summary>
    /// Compares the average level of all unlockable objects with 2. For example, levels 1, 2 and 2
    /// give 5/3 ≈ 1.67, which shows the bad-room talk for 5 s above a random used bed's prisoner.
    /// </summary>
    public void CheckAndTalkAboutLevel() {
        int sum = 0;
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            sum += unlockableObjs[i].GetLv();
        }
        List<BedCom> beds = GetUsedBeds();
        if (beds.Count > 0) {
            BedCom bed1 = RandomUtils.GetRand<BedCom>(beds);
            if(bed1 != null) {
                PrisonerCom p = (PrisonerCom)bed1.people;
                if((float)sum / unlockableObjs.Count < 2f) {
                    Talks.ShowTalkAt(p.transform.position, eTalkType.BadPrisonRoom, 5f);
                } else {
                    Talks.ShowTalkAt(p.transform.position, eTalkType.GoodPrisonRoom, 5f);
                }
            }
            
        }
    }
    /// <summary>
    /// args[0] is the item data id and args[1] is the target room id. Only a match on both logs and
    /// re-runs OnClick.
    /// </summary>
    void OnItemUpgrade(object[] args) {
        int roomid = GetId();
        int dataid = GetDataId();
        int itemdataid = (int)args[0];
        int targetid = (int)args[1];
        if(roomid == targetid && itemdataid == dataid) {
            Debug.Log("levelup:" + roomid + "==" + targetid + "," + itemdataid + "===" + dataid);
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

    public bool HasPrisonerLieOnBed() {
        List<BedCom> beds = GetUsedBeds();
        for (int i = 0; i < beds.Count; i++)
        {
            if (beds[i].IsPeopleOnBed()) return true;
        }
        return false;
    }
    /// <summary>
    /// Searches only used beds, so a bed that is inactive or below level zero is not found even if
    /// it holds p.
    /// </summary>
    public BedCom GetBedByPrisoner(PrisonerCom p) {
        List<BedCom> beds = GetUsedBeds();
        for (int i = 0; i < beds.Count; i++)
        {
            if (beds[i].people == p) return beds[i];
        }
        return null;
    }
    public override void OnClick()
    {
        OnRefreshObj();
        if(IsUnlocked()) {
            AddUpgradePanel();
        } else {
            UnlockPanel.ShowUnlock(eUnlockType.PrisonRoom, GetId(), OnUnlockSelf);
        }
        CityCom.inst.CameraFocusTo(cameraPos, true);
    }
    /// <summary>
    /// Reuses an open UpgradePanel or adds one, then feeds it this room's upgrade models and
    /// callbacks.
    /// </summary>
    void AddUpgradePanel() {
        UpgradePanel panel = Mgr.uiMgr.Get<UpgradePanel>();
        if (panel == null)
        {
            panel = Mgr.uiMgr.Add<UpgradePanel>(true);
        }
        panel.InitDatas(GetUpgradeModels(), OnShowUnlockObj, OnRefreshObj, OnClosePnl);
    }

    void OnUnlockSelf() {
        Mgr.uiMgr.Close<UnlockPanel>(true, false);
        AddUpgradePanel();
    }

    void OnRefreshObj() {
        SetObjLevels(model.GetObjLvs());
    }
    public void OnClosePnl() {
        CityCom.inst.CameraFocusTo(cameraPos, false);
        OnRefreshObj();
    }

    /// <summary>
    /// The refresh runs first so it cannot undo the visibility set on levels[0].
    /// </summary>
    void OnShowUnlockObj(int index, bool show) {
        OnRefreshObj();
        unlockableObjs[index].levels[0].SetActive(show);
    }

    /// <summary>
    /// Returns the first free bed in list order, or null.
    /// </summary>
    public BedCom GetFreeBed() {
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            if (unlockableObjs[i] is BedCom) {
                BedCom com = (BedCom)unlockableObjs[i];
                if (IsBedFree(com)) return com;
            } 
        }
        return null;
    }

    /// <summary>
    /// id is an index into unlockableObjs, the same index GetBedIndex returns. The cast throws if
    /// that entry is not a bed.
    /// </summary>
    public BedCom GetBedById(int id) {
        return (BedCom)unlockableObjs[id];
    }

    /// <summary>
    /// Compares by reference and returns -1 when the bed is not in this room.
    /// </summary>
    public int GetBedIndex(BedCom bed) {
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            if (unlockableObjs[i] == bed) return i;
        }
        return -1;
    }

    public List<BedCom> GetUsedBeds() {
        List<BedCom> beds = new List<BedCom>();
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            if (unlockableObjs[i] is BedCom) {
                BedCom com = (BedCom)unlockableObjs[i];
                if (com.IsOccupied() && com.gameObject.activeInHierarchy && com.GetLv() >= 0) {
                    beds.Add(com);
                }
            }  
        }
        return beds;
    }

    public bool IsBedFree(BedCom bed) {
        return !bed.IsOccupied() && bed.gameObject.activeInHierarchy && bed.GetLv() >= 0;
    }
    public bool HasFreeBed() => GetAvailbleBedNum() > 0;
}
