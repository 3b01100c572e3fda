/*
 * Saved state of one city. It owns the court, prison, cap room and waiting room infos and the
 * saved prisoner list. InitDefault creates and defaults every child. SetId then looks up CityData
 * and passes each child its own id, so SetId must follow InitDefault.
 */
using System.Collections.Generic;
public class CityInfo : BaseSaveInfo{

    public int id;

    public int releasePrisonerNum;
    public int currentMin;

    public int[] heavyCrimes;
    public int[] lightCrimes;

    public CourtInfo courtInfo;
    public PrisonInfo prisonInfo;
    public CapRoomInfo capRoomInfo;
    public WaitingRoomInfo waitingRoomInfo;

    public bool finish;
    public List<PrisonerInfo> prisoners;
    public override void InitDefault() {
        finish = false;
        releasePrisonerNum = 0;
        currentMin = 0;
        heavyCrimes = new int[] { };
        lightCrimes = new int[] { };
        courtInfo = new CourtInfo();
        prisonInfo = new PrisonInfo();
        capRoomInfo = new CapRoomInfo();
        waitingRoomInfo = new WaitingRoomInfo();
        prisoners = new List<PrisonerInfo>();
        courtInfo.InitDefault();
        prisonInfo.InitDefault();
        capRoomInfo.InitDefault();
        waitingRoomInfo.InitDefault();
    }

    public void SetId(int i) {
        id = i;
        CityData data = DicStatic.GetCityById(id);
        // If InitDefault has not run, the child info is null here and the call throws
        // NullReferenceException.
        courtInfo.SetId(data.CourtId);
        prisonInfo.SetId(data.PrisonId);
        capRoomInfo.SetId(data.CapRoomId);
        waitingRoomInfo.SetId(data.WaitingRoomId);
    }
}
