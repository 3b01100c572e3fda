/*
 * Shows one of several visual stages of an upgradable object and tracks its level. SetLv turns on
 * only the stage at the given index. When the level really changes to a valid index, it spawns
 * smoke and drops that stage in from two units above. The ids list pairs each stage index with an
 * upgrade id.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BaseUpgradeCom : BaseObjectCom
{
	public List<GameObject> levels = new List<GameObject>();

	public List<int> ids = new List<int>();

	protected int level;

	public void SetLv(int lv)
	{
		// The effect plays only when the level differs from the stored one and lv is not negative.
		// With a negative lv, every stage is hidden and stage 0 gets the light materials.
		bool levelChanged = level != lv && lv > -1;
		level = lv;
		for (int i = 0; i < levels.Count; i++)
		{
			levels[i].SetActive(i == level);
			if (i == 0 && lv < 0)
			{
				MonoSingleton<MatPoolCom>.inst.SwitchAllChildrenObjMatToLight(levels[i]);
			}
			else
			{
				MonoSingleton<MatPoolCom>.inst.SwitchAllChildrenObjMatToNormal(levels[i]);
			}
		}
		if (levelChanged && level > -1 && level < levels.Count)
		{
			Mgr.effectMgr.CreateEffect("UpgradeSmoke", levels[level].transform.position + new Vector3(0f, 1.5f, 0f), autoDestroy: true, 2f);
			// The stage is raised by 2 and then tweened down by 2 over 0.5 seconds, so it bounces
			// back to where it started.
			levels[level].transform.position += new Vector3(0f, 2f, 0f);
			levels[level].transform.DOMove(levels[level].transform.position + new Vector3(0f, -2f, 0f), 0.5f).SetEase(Ease.OutBounce);
		}
	}

	public int GetCurrentUpgradeId()
	{
		// The current level must be a valid index into ids, or this throws.
		return ids[level];
	}

	public GameObject GetCurrentLevelGo()
	{
		if (levels.Count > 0 && level > -1 && level < levels.Count)
		{
			return levels[level];
		}
		return null;
	}

	public bool IsUnlocked()
	{
		return level != 0;
	}

	public int GetLv()
	{
		return level;
	}
}
