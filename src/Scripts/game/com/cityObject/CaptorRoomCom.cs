/*
 * Tracks the captors stationed in a room. A captor going out is dropped from the list and walks to
 * deadPos. A captor coming back is re-added and walks to a slot chosen by the list size.
 * GetFreeCaptor hands out a captor only while the working flag is set, and CourtCom toggles that
 * flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class CaptorRoomCom : MonoBehaviour
{
	public CaptorCom captorPrefab;

	public List<Transform> captorPos;

	public List<CaptorCom> captors;

	public Transform enterPos;

	public Transform deadPos;

	public CapRoomModel model;

	public bool isWorkingTime;

	public void SetModel(CapRoomModel m)
	{
		model = m;
	}

	public void SetIsWorking(bool w)
	{
		isWorkingTime = w;
	}

	public bool IsWorking()
	{
		return isWorkingTime;
	}

	public void CaptorGoOut(CaptorCom cap)
	{
		captors.Remove(cap);
		cap.MoveTo(deadPos.position);
		cap.SetIsWorking(isW: true);
	}

	public Vector3 CaptorComeBack(CaptorCom cap)
	{
		// The Contains check keeps a captor that returns twice from being listed twice.
		if (!captors.Contains(cap))
		{
			captors.Add(cap);
		}
		// The slot is read after the add, so the list is never empty here. For example, with two
		// captors already present, the returning third one gets slot index 2.
		Vector3 result = GetEmptyCaptorPos();
		cap.MoveTo(result);
		return result;
	}

	public bool HasFreeCaptor()
	{
		for (int i = 0; i < captors.Count; i++)
		{
			if (captors[i].IsFree())
			{
				return true;
			}
		}
		return false;
	}

	public Vector3 GetEmptyCaptorPos()
	{
		// The captors list must hold at least one entry and no more than captorPos, because the
		// index is Count - 1.
		return captorPos[captors.Count - 1].position;
	}

	public CaptorCom GetFreeCaptor()
	{
		if (!IsWorking())
		{
			return null;
		}
		for (int i = 0; i < captors.Count; i++)
		{
			if (captors[i].IsFree())
			{
				return captors[i];
			}
		}
		return null;
	}

	public void OnClick()
	{
	}
}
