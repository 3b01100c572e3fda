/*
 * Static lookup over the loaded data tables. Init takes the DataSources from the proto manager,
 * after which the getters return whole tables or the first row whose Id matches. Init must run
 * after the proto manager has loaded, since any getter called before Init dereferences a null
 * field and throws.
 */
using System.Collections.Generic;

public class DicStatic
{
    static DataSources data;

    public static void Init()
    {
        // Holds its own reference to the tables, so ProtoManager.Dispose nulling its field does
        // not clear what is held here.
        data = Mgr.protoMgr.GetData();
    }

    public static List<CityData> GetAllCities()
    {
        return data.m_CityData;
    }

    public static List<EvtData> GetAllEvts()
    {
        return data.m_EvtData;
    }

    public static CityData GetCityById(int id)
    {
        // List.Find returns null when no row has the id and the first match when several do; the
        // same holds for every Id getter below.
        return data.m_CityData.Find(d => d.Id == id);
    }

    public static CourtData GetCourtById(int id)
    {
        return data.m_CourtData.Find(d => d.Id == id);
    }

    public static PrisonData GetPrisonById(int id)
    {
        return data.m_PrisonData.Find(d => d.Id == id);
    }

    public static PrisonRoomData GetPrisonRoomById(int id)
    {
        return data.m_PrisonRoomData.Find(d => d.Id == id);
    }

    public static TortureRoomData GetTortureRoomById(int id)
    {
        return data.m_TortureRoomData.Find(d => d.Id == id);
    }

    public static DiningHallData GetDiningHallById(int id)
    {
        return data.m_DiningHallData.Find(d => d.Id == id);
    }

    public static CapRoomData GetCapRoomById(int id)
    {
        return data.m_CapRoomData.Find(d => d.Id == id);
    }

    public static WaitingRoomData GetWaitingRoomById(int id)
    {
        return data.m_WaitingRoomData.Find(d => d.Id == id);
    }

    public static CapData GetCapById(int id)
    {
        return data.m_CapData.Find(d => d.Id == id);
    }

    public static UpgradeData GetUpgradeDataById(int id)
    {
        return data.m_UpgradeData.Find(d => d.Id == id);
    }
}
