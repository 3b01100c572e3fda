/// <summary>
/// Room model for the dining hall, backed by its saved info. GetId is fixed at 0. SetUnlock and
/// UpgradeItem change the saved info, then broadcast OnRoomUnlock (data id, room id) or
/// OnItemUpgrade (data id, room id, item index) so that listening room components can refresh.
/// </summary>
public class DiningHallModel : IRoom {
    DiningHallInfo info;
    DiningHallData data;

    public DiningHallModel(DiningHallInfo i) {
        info = i;
        data = DicStatic.GetDiningHallById(info.dataIndex);
    }

    #region IRoom implementation

    public bool IsUnlocked () {
        return info.isUnlocked;
    }

    public int GetId () {
        //食堂为第0个
        return 0;
    }

    public void SetUnlock (bool unlocked) {
        info.isUnlocked = unlocked;
        EvtDispatcher.Trigger(Events.OnRoomUnlock, GetDataId(),GetId());
    }

    public int[] GetObjLvs () {
        return info.objLvs;
    }

    public int GetDataId () {
        return info.dataIndex;
    }

    public void UpgradeItem (int id) {
        info.objLvs[id]++;
        EvtDispatcher.Trigger(Events.OnItemUpgrade, GetDataId(),GetId(),id);
    }
    #endregion
}
