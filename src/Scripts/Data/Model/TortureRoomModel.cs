/// <summary>
/// Torture room model backed by its saved info; GetId is the queue index and GetDataId the static
/// data index. SetUnlock and UpgradeItem update the info, then broadcast OnRoomUnlock (dataId,
/// roomId) or OnItemUpgrade (dataId, roomId, item), which TortureRoomCom matches against its own
/// ids.
/// </summary>
public class TortureRoomModel : IRoom{
    TortureRoomInfo info;
    TortureRoomData data;

    public TortureRoomModel(TortureRoomInfo i) {
        info = i;
        data = DicStatic.GetTortureRoomById(info.dataIndex);
    }

    #region IRoom implementation
    public int[] GetObjLvs() {
        return info.objLvs;
    }

    public int GetId() {
        return info.queueIndex;
    }


    public int GetDataId() {
        return info.dataIndex;
    }

    public void SetUnlock(bool unlock) {
        info.isUnlocked = unlock;
        EvtDispatcher.Trigger(Events.OnRoomUnlock, GetDataId(), GetId());
    }

    public bool GetUnlock() {
        return info.isUnlocked;
    }

    public void UpgradeItem(int id) {
        info.objLvs[id]++;
        EvtDispatcher.Trigger(Events.OnItemUpgrade, GetDataId(), GetId(), id);
    }
    #endregion
}
