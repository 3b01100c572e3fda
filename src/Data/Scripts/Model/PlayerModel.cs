/*
 * Runtime wrapper around PlayerInfo that builds one CityModel per saved city. It routes room
 * actions to the city whose id equals lastCityId. Coin and gem setters raise change events. Room
 * and prisoner actions save right after they change data, while SetCoin, SetGem and SpentCoin
 * leave saving to the caller. Room types are found from a data id by matching the decimal text of
 * each eRoomId value as a prefix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayerModel
{
	public PlayerInfo info;
	/// <summary>
	/// Init appends to this list, so calling Init twice on the same model duplicates the cities.
	/// </summary>
	public List<CityModel> cities = new List<CityModel>();

	public static PlayerModel GetPlayer(PlayerInfo pinfo)
	{
		PlayerModel pm = new PlayerModel();
		pm.Init(pinfo);
		return pm;
	}

	public void Save()
	{
		Mgr.saveMgr.Save(info);
	}

	public void InitDefault()
	{
		info.InitDefault();
	}

	public void Init(PlayerInfo pinfo)
	{
		info = pinfo;
		InitCities();
	}

	private void InitCities()
	{
		for (int i = 0; i < info.cities.Count; i++)
		{
			cities.Add(new CityModel(info.cities[i]));
		}
	}

	public int GetCoin()
	{
		return info.coin;
	}

	public int GetGem()
	{
		return info.gem;
	}

	public void SpentCoin(int num, Action successCb, Action failCb)
	{
		// The check allows spending the whole balance: 100 coins can pay 100, leaving 0.
		if (GetCoin() >= num)
		{
			SetCoin(GetCoin() - num);
			if (successCb != null)
			{
				successCb();
			}
		}
		else
		{
			if (failCb != null)
			{
				failCb();
			}
		}
	}

	public void UpgradeItem(int dataId, int roomId, int itemId)
	{
		// An id that matches no room type gives None, which runs no case, but Save still runs.
		eRoomId rtype = GetRoomTypeById(dataId);
		switch (rtype)
		{
			case eRoomId.PrisonRoom:
				// Expects lastCityId to match a loaded city; unlike AddPrisonerInfo, these room
				// calls do not check for null.
				GetLastCityModel().GetPrisonRoomById(roomId).UpgradeItem(itemId);
				break;
			case eRoomId.TortureRoom:
				GetLastCityModel().GetTortureRoomById(roomId).UpgradeItem(itemId);
				break;
			case eRoomId.DiningHall:
				GetLastCityModel().GetDiningHallById(roomId).UpgradeItem(itemId);
				break;
		}
		Save();
	}

	public void AddPrisonerInfo(PrisonerInfo pinfo)
	{
		CityModel cm = GetLastCityModel();
		if (cm != null)
		{
			cm.AddPrisonerInfo(pinfo);
		}
		Save();
	}

	public eRoomId GetRoomTypeById(int roomId)
	{
		Array roomns = Enum.GetValues(typeof(eRoomId));
		// Values are visited in ascending order, and the first whose text prefixes the id wins:
		// with a value of 1, the id 1203 maps to it.
		foreach (int rn in roomns)
		{
			string nm = rn.ToString();
			if (roomId.ToString().StartsWith(nm))
			{
				return (eRoomId)rn;
			}
		}
		return eRoomId.None;
	}

	public void SetGem(int num)
	{
		info.gem = num;
		EvtDispatcher.Trigger(Events.OnGemChange, new object[] { num });
	}

	public void SetCoin(int num)
	{
		info.coin = num;
		EvtDispatcher.Trigger(Events.OnCoinChange, new object[] { num });
	}

	public int GetCurrentPositionLv()
	{
		return info.positionLv;
	}

	public List<int> GetExpectedEvts()
	{
		// Returns a copy, so callers can change the list without touching the saved processed ids.
		return new List<int>(info.evt.processedIds);
	}

	public CityModel GetLastCityModel()
	{
		int cid = info.lastCityId;
		return cities.Find(c => c.GetId() == cid);
	}

	public int GetLastCityCurrentReleasePrisonerNum()
	{
		CityModel cm = GetLastCityModel();
		if (cm != null)
		{
			return cm.GetCurrentReleasePrisonerNum();
		}
		return 0;
	}

	public int GetLastCityMaxReleasePrisonerRequestNum()
	{
		CityModel cm = GetLastCityModel();
		if (cm != null)
		{
			return cm.GetPrisonerNumRequest();
		}
		return 0;
	}

	public int GetLastCityReleasePrisonerLack()
	{
		// A request of 10 with 7 released gives 3; the result is negative if more were released
		// than requested.
		return GetLastCityMaxReleasePrisonerRequestNum() - GetLastCityCurrentReleasePrisonerNum();
	}

	public int GetUnlockPrisonRoomPrice()
	{
		return 10000;
	}

	public int GetUnlockTortureRoomPrice()
	{
		return 10000;
	}

	public int GetUnlockDiningHallPrice()
	{
		return 10000;
	}

	public void UnlockPrisonRoom(int queueId)
	{
		GetLastCityModel().GetPrisonRoomById(queueId).SetUnlock(true);
		Save();
	}

	public void UnlockTortureRoom(int queueId)
	{
		GetLastCityModel().GetTortureRoomById(queueId).SetUnlock(true);
		Save();
	}

	public void UnlockDiningHall(int queueId)
	{
		GetLastCityModel().GetDiningHallById(queueId).SetUnlock(true);
		Save();
	}

	public EvtModel GetRandomEvtModel()
	{
		return EvtModel.GetRandomEvtByPositionLv(GetCurrentPositionLv(), GetExpectedEvts());
	}

	public EvtModel GetEvtModelById(int id)
	{
		return EvtModel.GetEvtModelById(id);
	}
}
