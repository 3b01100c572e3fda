/*
 * Builds a city's model tree from its saved CityInfo. The constructor looks up CityData by id and
 * wraps the court, prison, cap room and each saved prisoner in models. These models hold the same
 * info objects, so changes to the models write into the save data. Room lookups search the
 * prison's lists.
 */
using System.Collections.Generic;

public class CityModel {
    public CityData data;
    public CityInfo info;

    public CourtModel court;
    public PrisonModel prison;
    public CapRoomModel capRoom;
    public List<PrisonerModel> prisoners = new List<PrisonerModel>();

    public CityModel(CityInfo i) {
        info = i;
        data = DicStatic.GetCityById(info.id);

        // Each child constructor reads its info's id, so the child infos must already exist
        // (CityInfo.InitDefault).
        InitCourt();
        InitPrison();
        InitCapRoom();

        InitPrisoners();
    }

    void InitCourt() {
        court = new CourtModel(info.courtInfo);
    }

    void InitPrison() {
        prison = new PrisonModel(info.prisonInfo);
    }

    void InitCapRoom() {
        capRoom = new CapRoomModel(info.capRoomInfo);
    }

    void InitPrisoners() {
        for (int i = 0; i < info.prisoners.Count; i++) {
            prisoners.Add(new PrisonerModel(info.prisoners[i]));
        }
    }

    public int GetId() {
        return info.id;
    }


    public int GetCurrentReleasePrisonerNum() {
        return info.releasePrisonerNum;
    }

    public void SetReleasePrisonerNum(int num) {
        info.releasePrisonerNum = num;
    }

    public int GetPrisonerNumRequest() {
        return data.PrisonerRequest;
    }

    public List<PrisonerModel> GetAllPrisoners() {
        // Returns the live list, so a caller that adds or removes entries changes this model.
        return prisoners;
    }


    public int[] GetWaitingRoomSeats() {
        return info.waitingRoomInfo.chairs;
    }

    /// <summary>
    /// Matches GetId, which is the room's queue index and not its data id; returns null when no
    /// room matches.
    /// </summary>
    public PrisonRoomModel GetPrisonRoomById(int id) {
        for (int i = 0; i < prison.prisonRooms.Count; i++) {
            if (id == prison.prisonRooms[i].GetId()) {
                return prison.prisonRooms[i];
            }
        }
        return null;
    }

    public TortureRoomModel GetTortureRoomById(int id) {
        for (int i = 0; i < prison.tortureRooms.Count; i++) {
            if (id == prison.tortureRooms[i].GetId()) {
                return prison.tortureRooms[i];
            }
        }
        return null;
    }

    public DiningHallModel GetDiningHallById(int id) {
        return prison.diningHall;
    }

    /// <summary>
    /// Appends to the saved prisoner list only; the prisoners model list, built once in the
    /// constructor, does not grow.
    /// </summary>
    public void AddPrisonerInfo(PrisonerInfo pinfo) {
        info.prisoners.Add(pinfo);
    }
}
