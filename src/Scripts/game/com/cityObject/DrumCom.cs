/*
 * Holds the spot where a person stands at the drum, and a working flag that the waiting-room queue
 * keeps in sync.
 */
using UnityEngine;

public class DrumCom : BaseObjectCom
{
	public Transform standingPos;

	public bool isWorkingTime = true;

	public Vector3 GetStandingPos()
	{
		return standingPos.position;
	}

	public void SetIsWorking(bool w)
	{
		isWorkingTime = w;
	}

	public bool IsWorking()
	{
		return isWorkingTime;
	}
}
