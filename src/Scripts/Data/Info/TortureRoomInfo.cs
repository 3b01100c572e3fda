/*
 * Saved torture room state. SetId stores the data index and queue position and copies InitTorture
 * into objLvs only while it is empty. This gives an independent array that UpgradeItem can
 * increment.
 */
using UnityEngine;
public class TortureRoomInfo : BaseSaveInfo{
    public int dataIndex;
    public int queueIndex;
    public int[] objLvs;
    public bool isUnlocked;
    public override void InitDefault() {
        dataIndex = 0;
        queueIndex = 0;
        objLvs = new int[]{ };
        isUnlocked = false;
    }

    public void SetId(int i, int q) {

        dataIndex = i;
        queueIndex = q;
        TortureRoomData data = DicStatic.GetTortureRoomById(dataIndex);

        if (objLvs.Length == 0) {
            objLvs = new int[data.InitTorture.Length];
            System.Array.Copy(data.InitTorture, objLvs, data.InitTorture.Length);
        }
    }
}
