/*
 * Builds prison models from the saved PrisonInfo: one TortureRoomModel and one PrisonRoomModel for
 * each saved room, in list order, plus the dining hall model. The models share the info objects.
 * The saved diningHall must be set (PrisonInfo.SetId) before construction.
 */
using System.Collections.Generic;

public class PrisonModel {
    PrisonInfo info;
    PrisonData data;

    public DiningHallModel diningHall;
    public List<TortureRoomModel> tortureRooms = new List<TortureRoomModel>();
    public List<PrisonRoomModel> prisonRooms = new List<PrisonRoomModel>();

    public PrisonModel(PrisonInfo i) {
        info = i;
        data = DicStatic.GetPrisonById(info.id);

        InitTortureRooms();
        InitPrisonRooms();
        InitDiningHall();
    }


    void InitTortureRooms() {
        for (int i = 0; i < info.tortureRooms.Count; i++) {
            tortureRooms.Add(new TortureRoomModel(info.tortureRooms[i]));
        }
    }

    void InitPrisonRooms() {
        for (int i = 0; i < info.prisonRooms.Count; i++) {
            prisonRooms.Add(new PrisonRoomModel(info.prisonRooms[i]));
        }
    }

    void InitDiningHall() {
        diningHall = new DiningHallModel(info.diningHall);
    }

}
