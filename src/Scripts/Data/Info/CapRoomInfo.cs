/*
 * Saved cap room state. InitDefault sets ten -1 levels, and SetId replaces them with MaxCap
 * entries taken from the static data.
 */
using System.Collections.Generic;
using UnityEngine;
public class CapRoomInfo : BaseSaveInfo {
    public int id;
    public int[] capLvs;

    public override void InitDefault() {
        capLvs = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 };

    }

    public void SetId(int i) {
        id = i;
        CapRoomData data = DicStatic.GetCapRoomById(id);
        List<int> l = new List<int>();
        for (int j = 0; j < data.MaxCap; j++) {
            // The first InitCap slots get 1 and the rest get 0, so MaxCap 4 with InitCap 2 gives
            // {1,1,0,0}.
            l.Add(j < data.InitCap ? 1 : 0);
        }
        capLvs = l.ToArray();
    }
}
