/*
 * Saved prison state: prison rooms, torture rooms and the dining hall. SetId fills each of these
 * from the prison's static data only while it is still empty or null, so calling it on loaded data
 * keeps the existing rooms. Each room gets its list position as queue index, and only the first
 * room of each list starts unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
public class PrisonInfo : BaseSaveInfo {
    public int id;
    public int[] productLvs;

    public List<PrisonRoomInfo> prisonRooms;
    public List<TortureRoomInfo> tortureRooms;
    public DiningHallInfo diningHall;

    public override void InitDefault() {
        id = 0;
        productLvs = new int[] { };
        prisonRooms = new List<PrisonRoomInfo>();
        tortureRooms = new List<TortureRoomInfo>();
        // Left null so that SetId knows it must build the dining hall.
        diningHall = null;
    }

    public void SetId(int i) {
        id = i;
        PrisonData data = DicStatic.GetPrisonById(id);
        if (prisonRooms.Count == 0) {
            for(int j = 0; j < data.RoomIds.Length; j++) {

                PrisonRoomInfo pri = new PrisonRoomInfo();
                pri.InitDefault();
                pri.SetId(data.RoomIds[j],j);

                // For example, RoomIds {7, 9} gives rooms with queue indexes 0 and 1, and only the
                // first is unlocked.
                if (j == 0) {
                    pri.isUnlocked = true;
                }

                prisonRooms.Add(pri);
            }
        }

        if (tortureRooms.Count == 0) {
            for (int j = 0; j < data.TortureRoomIds.Length; j++) {

                TortureRoomInfo pri = new TortureRoomInfo();
                pri.InitDefault();
                pri.SetId(data.TortureRoomIds[j],j);

                if (j == 0) {
                    pri.isUnlocked = true;
                }

                tortureRooms.Add(pri);
            }
        }

        if (diningHall == null) {
            diningHall = new DiningHallInfo();
            diningHall.InitDefault();
            diningHall.SetId(data.DiningHallId);
        }
    }

}
