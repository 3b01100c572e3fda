/*
 * Wraps ShopInfo and saves at once whenever the no-ads flag changes.
 */
using UnityEngine;

public class ShopModel
{
	private ShopInfo info;

	public static ShopModel GetShop(ShopInfo i)
	{
		return new ShopModel()
		{
			info = i
		};
	}

	public bool HasNoad()
	{
		return info.hasNoAds;
	}

	public void SetNoad(bool noad)
	{
		info.hasNoAds = noad;
		Save();
	}

	public void Save()
	{
		Mgr.saveMgr.Save(info);
	}
}
