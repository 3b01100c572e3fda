/*
 * Base for a room component that owns a list of upgradeable objects. It applies saved levels to
 * those objects and turns each one into an UpgradeModel built from the upgrade table rows its ids
 * point to. Subclasses supply the click handling, the data id and the unlock check.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseUnlockRoomCom : MonoBehaviour
{
    public List<BaseUpgradeCom> unlockableObjs = new List<BaseUpgradeCom>();
    public Transform cameraPos;
    public int id;

    public void SetObjLevels(int[] lvs)
    {
        // Stops at the shorter of the two lists, so extra levels or extra objects are left as they
        // are.
        for (int i = 0; i < unlockableObjs.Count && i < lvs.Length; i++)
        {
            unlockableObjs[i].SetLv(lvs[i]);
        }
    }

    public List<UpgradeModel> GetUpgradeModels()
    {
        List<UpgradeModel> models = new List<UpgradeModel>();
        for (int i = 0; i < unlockableObjs.Count; i++)
        {
            List<UpgradeData> datas = unlockableObjs[i].ids.ConvertAll(DicStatic.GetUpgradeDataById);
            // The index i is passed in, so the models line up with unlockableObjs by position.
            models.Add(new UpgradeModel(datas, GetDataId(), GetId(), i, unlockableObjs[i].GetLv()));
        }
        return models;
    }

    public abstract void OnClick();

    public virtual int GetId()
    {
        return id;
    }

    public abstract int GetDataId();

    public abstract bool IsUnlocked();
}
