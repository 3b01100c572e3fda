/*
 * Player save data: currencies, levels, event records and one CityInfo per city. InitDefault gives
 * the starting amounts and builds the city list from DicStatic.GetAllCities.
 */
using System.Collections.Generic;

public class PlayerInfo : BaseSaveInfo
{
	public int coin;
	public int gem;
	public int positionLv;
	public int keyWord;
	public string createDataStr;
	public List<CityInfo> cities;
	public EvtRecordInfo evt;
	public int lastCityId;

	public override void InitDefault()
	{
		coin = 100000;
		gem = 200;
		cities = new List<CityInfo>();
		evt = new EvtRecordInfo();
		lastCityId = 0;
		evt.InitDefault();
		// The city list follows the order of DicStatic's city data; each entry starts with default
		// values plus its data id.
		List<CityData> cds = DicStatic.GetAllCities();
		for(int i = 0;i < cds.Count;i ++)
        {
			cities.Add(GetInitedInfo(cds[i]));
        }
	}

	public CityInfo GetInitedInfo(CityData d)
    {
		CityInfo c = new CityInfo();
		c.InitDefault();
		c.SetId(d.Id);
		return c;
    }

	public void Log()
	{
	}
}
