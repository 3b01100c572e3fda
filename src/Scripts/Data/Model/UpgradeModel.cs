/*
 * Describes one upgradable item: its level list from static data, its current level, and the data,
 * room and item ids of its room. A level of -1 marks an item that is not yet unlocked; name, info,
 * costs and icons then fall back to the level 0 entry. GetCurrentUpgradeData returns null for any
 * negative level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeModel {
    public int level;


    public List<UpgradeData> upgradeDatas = new List<UpgradeData>();

    /// <summary>
    /// dataId来自dataStatic; roomId来自救了房间的queue; itemId来自roomModel
    /// </summary>
    public int dataId;
    public int roomId;
    public int itemId;

    public UpgradeModel(List<UpgradeData> datas, int dId,int rId,int iId, int lv) {
        dataId = dId;
        roomId = rId;
        itemId = iId;
        upgradeDatas = datas;
        level = lv;
    }

    public string GetCurrentLvNameStr() {
        if (level == -1) {
            return GetUpgradeDataByLv(0).NameStr;
        }
        return GetCurrentUpgradeData().NameStr;
    }

    public string GetCurrentLvInfo() {
        if (level==-1) {
            return GetUpgradeDataByLv(0).Info;
        }
        return GetCurrentUpgradeData().Info;
    }

    public int GetCurrentLv() {
        return level;
    }

    public bool IsMaxLv() {
        // With three levels the max is 2, and a level of 2 or above counts as max.
        return level >= upgradeDatas.Count-1;
    }

    public int GetMaxLv() {
        return upgradeDatas.Count - 1;
    }

    public int GetUnlockCost() {
        if (level==-1) {
            return GetUpgradeDataByLv(0).InitUnlockCost;
        }
        return GetCurrentUpgradeData().InitUnlockCost;
    }

    public Sprite GetItemIcon() {
        // At level -1 this is null and is replaced by the level 0 data before use.
        UpgradeData data = GetCurrentUpgradeData();
        if (level == -1) {
            data = GetUpgradeDataByLv(0);
        } 
        // The icon name is the part of Name before the first '_', so "bed_2" loads "bed".
        string[] split = data.Name.Split('_');
        return Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture,split[0]);
    }

    public Sprite GetWhiteItemIcon() {
        UpgradeData data = GetCurrentUpgradeData();
        if (level == -1) {
            data = GetUpgradeDataByLv(0);
        }
        string[] split = data.Name.Split('_');
        // Adds _white to the same prefix, so "bed_2" loads "bed_white".
        return Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, split[0]+"_white");
    }

    public int GetUpgradeCost() {

        if (level==-1) {
            return GetUpgradeDataByLv(0).InitUpgradeCost;
        }
        return GetCurrentUpgradeData().InitUpgradeCost;
    }

    public int GetRoomId() {
        return roomId;
    }

    public int GetDataId() {
        return dataId;
    }

    public int GetItemId () {
        return itemId;
    }

    public UpgradeData GetUpgradeDataByLv(int lv) {
        // lv must be in 0..Count-1; otherwise List indexing throws ArgumentOutOfRangeException.
        return upgradeDatas[lv];
    }

    public UpgradeData GetCurrentUpgradeData() {
        if (level<0) {
            return null;
        }
        return GetUpgradeDataByLv(level);
    }
}
