/*
 * Loads each static data table from a text asset under Resources into one DataSources object when
 * Init runs. Each table is parsed row by row with the matching data class's GetData. Loading is
 * synchronous, so IsInited is true as soon as Init returns, and Dispose drops the tables and
 * clears that flag. Because CanSkip returns false, Mgr waits on this manager before it reports
 * startup as done.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProtoManager : IProtoManager
{
    private DataSources data;
    private EmfData emfData;
    private bool isInited;

    public void Init()
    {
        emfData = new EmfData();
        emfData.status = "ok";
        data = new DataSources();
        data.m_BedData = Load("Bed", new BedData().GetData);
        data.m_CapData = Load("Cap", new CapData().GetData);
        data.m_CapRoomData = Load("CapRoom", new CapRoomData().GetData);
        data.m_CityData = Load("City", new CityData().GetData);
        data.m_CourtData = Load("Court", new CourtData().GetData);
        data.m_DiningHallData = Load("DiningHall", new DiningHallData().GetData);
        data.m_EvtData = Load("Evt", new EvtData().GetData);
        data.m_PositionLevelData = Load("PositionLevel", new PositionLevelData().GetData);
        data.m_PrisonData = Load("Prison", new PrisonData().GetData);
        data.m_PrisonRoomData = Load("PrisonRoom", new PrisonRoomData().GetData);
        data.m_TortureData = Load("Torture", new TortureData().GetData);
        data.m_TortureRoomData = Load("TortureRoom", new TortureRoomData().GetData);
        data.m_UpgradeData = Load("Upgrade", new UpgradeData().GetData);
        data.m_WaitingRoomData = Load("WaitingRoom", new WaitingRoomData().GetData);
        // Set only after every table has loaded; if Resources.Load returns null for a missing
        // asset, reading .text throws first and this stays false.
        isInited = true;
    }

    /// <summary>
    /// Reads the asset at Text/&lt;name&gt;Data (for example, "Bed" gives Text/BedData), wraps its
    /// text in a DataTable and maps each row through parse in table order.
    /// </summary>
    private List<T> Load<T>(string name, Func<DataRow, T> parse)
    {
        List<T> list = new List<T>();
        DataTable table = new DataTable(Resources.Load<TextAsset>("Text/" + name + "Data").text);
        for (int i = 0; i < table.Count; i++)
        {
            list.Add(parse(table[i]));
        }
        return list;
    }

    public EmfData GetEmfData()
    {
        return emfData;
    }

    public DataSources GetData()
    {
        return data;
    }

    public bool IsInited()
    {
        return isInited;
    }

    public bool CanSkip()
    {
        return false;
    }

    public void Dispose()
    {
        data = null;
        isInited = false;
    }
}
