/*
 * An ordered line of people mapped onto queuePos slots. AddPeople appends a person and walks them
 * to the slot at their index. QueueMoveForward removes the head, shifts everyone else one slot
 * forward, and notifies the head and onPeopleLeaveQueueCb.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class QueueCom : MonoBehaviour
{
	public Transform enterPos;

	public List<Transform> queuePos;

	public List<BasePeopleCom> peoples;

	public Action<BasePeopleCom> onPeopleLeaveQueueCb;

	public virtual void AddPeople(BasePeopleCom p)
	{
		peoples.Add(p);
		p.MoveTo(GetLastPosInTheQueue());
	}

	public BasePeopleCom GetCurrentFirstPeople()
	{
		if (peoples.Count > 0)
		{
			return peoples[0];
		}
		return null;
	}

	public virtual BasePeopleCom QueueMoveForward()
	{
		// The list must not be empty. CourtCom checks IsEmpty before calling.
		BasePeopleCom basePeopleCom = peoples[0];
		if (null != basePeopleCom)
		{
			for (int i = 1; i < peoples.Count; i++)
			{
				// Person i moves into slot i - 1 before the head is removed from the list.
				peoples[i].MoveTo(queuePos[i - 1].position);
			}
			peoples.Remove(basePeopleCom);
			basePeopleCom.OnExitQueue(this);
			onPeopleLeaveQueueCb?.Invoke(basePeopleCom);
		}
		return basePeopleCom;
	}

	public bool IsFirstPeopleInPosition()
	{
		return peoples[0].transform.position.DistanceXZ(queuePos[0].position) < 0.55f;
	}

	public Vector3 GetLastPosInTheQueue()
	{
		// Called after the add, so this is the new person's slot. queuePos must have at least as
		// many slots as people.
		return queuePos[peoples.Count - 1].position;
	}

	public Vector3 GetEnterPos()
	{
		return enterPos.position;
	}

	public virtual bool IsFull()
	{
		if (peoples.Count != 0)
		{
			// The last three slots never count toward capacity. For example, with 10 slots the
			// queue is full at 7 people, and an empty queue is never full.
			return peoples.Count >= queuePos.Count - 3;
		}
		return false;
	}

	public bool IsEmpty()
	{
		return peoples.Count == 0;
	}

	public bool IsInsde(BasePeopleCom p)
	{
		return peoples.Contains(p);
	}
}
