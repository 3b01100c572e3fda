/*
 * Saved prison room state. SetId records the data index and queue position and, only while objLvs
 * is empty, copies InitBeds into a new array, so bed levels change without touching the static
 * data.
 */
using System;
public class PrisonRoomInfo : BaseSaveInfo {
    public int dataIndex;
    public int[] objLvs;
    public int queueIndex;
    public bool isUnlocked;

    public override void InitDefault() {

        objLvs = new int[] { };
        isUnlocked = false;
    }

    public void SetId(int i,int q) {

        dataIndex = i;
        queueIndex = q;
        PrisonRoomData data = DicStatic.GetPrisonRoomById(dataIndex);

        if (objLvs.Length == 0) {
            objLvs = new int[data.InitBeds.Length];
            Array.Copy(data.InitBeds, objLvs, data.InitBeds.Length);
        }
    }
}
