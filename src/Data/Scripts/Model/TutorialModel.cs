/*
 * Wraps TutorialInfo. Setting the new-tutorial flag saves it at once, and reading it just returns
 * the stored value.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialModel
{
	private TutorialInfo info;

	public static TutorialModel GetTutorial(TutorialInfo tinfo)
	{
		TutorialModel tm = new TutorialModel();
		tm.Init(tinfo);
		return tm;
	}

	public void Init(TutorialInfo tinfo)
	{
		info = tinfo;
	}

	public void SetFinishNewIslandTutorial(bool hasFinish)
	{
		info.hasFinishNewTutorial = hasFinish;
		Save();
	}

	public bool HasFinishNewIslandTutorial()
	{
		return info.hasFinishNewTutorial;
	}

	public void Save()
	{
		Mgr.saveMgr.Save(info);
	}
}
