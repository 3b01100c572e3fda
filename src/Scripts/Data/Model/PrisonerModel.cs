/*
 * Wraps a saved prisoner info. AddCiviValue adds, then clamps civivalue to 0..100, so 95 plus 10
 * stores 100 and IsCiviMax becomes true.
 */
using UnityEngine;
public class PrisonerModel {

    public PrisonerInfo info;
    public PrisonerModel(PrisonerInfo i) {
        info = i;

    }

    public string GetModelStr() {
        return info.prisonerMeshName;
    }

    public int GetBedQueueIndex() {
        return info.prisonBedId;
    }


    public int GetRoomQueueIndex() {
        return info.prisonRoomId;
    }

    public void AddCiviValue(int v) {
        info.civivalue += v;
        info.civivalue = Mathf.Clamp(info.civivalue,0,100);
    }

    public int GetCiviValue() {
        return info.civivalue;
    }
    public bool IsCiviMax() {
        return info.civivalue >= 100;
    }

}
