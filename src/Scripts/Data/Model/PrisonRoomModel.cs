/// <summary>
/// Room model for one prison room. GetId gives the queue index and GetDataId the static data index.
/// SetUnlock and UpgradeItem change the saved info, then broadcast OnRoomUnlock or OnItemUpgrade
/// with those two ids, plus the item index for upgrades, so the matching room component refreshes.
/// </summary>
public class PrisonRoomModel : IRoom{
    PrisonRoomInfo info;
    PrisonRoomData data;

    public PrisonRoomModel(PrisonRoomInfo i) {
        info = i;
        data = DicStatic.GetPrisonRoomById(info.dataIndex);
    }

    #region IRoom implementation
    public bool IsUnlocked() {
        return info.isUnlocked;
    }


    public void SetUnlock(bool unlocked) {
        info.isUnlocked = unlocked;
        EvtDispatcher.Trigger(Events.OnRoomUnlock, GetDataId(), GetId());
    }

    public int[] GetObjLvs() {
        return info.objLvs;
    }

    public int GetId() {
        return info.queueIndex;
    }


    public int GetDataId() {
        return info.dataIndex;
    }

    public void UpgradeItem(int id) {
        UnityEngine.Debug.Log(DataStatic.player.info.GetType());
        info.objLvs[id]++;
        UnityEngine.Debug.Log(DataStatic.player.info.GetType());
        EvtDispatcher.Trigger(Events.OnItemUpgrade, GetDataId(), GetId(), id);
    }

    #endregion
}
