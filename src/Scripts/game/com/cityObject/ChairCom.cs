/*
 * A chair with trigger and animation transforms. Two editor buttons show or hide each visited
 * object whose name is "cube", compared case-insensitively.
 */
using UnityEngine;

public class ChairCom : BaseObjectCom
{
	public Transform triggerPos;

	public Transform animPos;

	[EditorButton]
	public void ShowCube()
	{
		base.gameObject.IterateGameObject(delegate(GameObject go)
		{
			if (go.name.ToLower() == "cube")
			{
				go.SetActive(value: true);
			}
		});
	}

	[EditorButton]
	public void HideCube()
	{
		base.gameObject.IterateGameObject(delegate(GameObject go)
		{
			if (go.name.ToLower() == "cube")
			{
				go.SetActive(value: false);
			}
		});
	}
}
