/*
 * A waiting-room queue that sends people back to die when closed and keeps the drum's working flag
 * in step with its own. SetUnlockedSeatNum shows seats from a flag array.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaitingRoomQueueCom : QueueCom
{
	public int unlockedSeatNum;

	public List<GameObject> seatGos = new List<GameObject>();

	public DrumCom drum;

	public bool isWorkingTime = true;

	public void SetUnlockedSeatNum(int[] seat)
	{
		for (int i = 0; i < seatGos.Count; i++)
		{
			if (seat.Length > i)
			{
				// A seat is shown only when its entry equals 1. Seats beyond the array are hidden.
				// For example, {1, 0} with three seats shows only the first.
				seatGos[i].SetActive(seat[i] == 1);
			}
			else
			{
				seatGos[i].SetActive(value: false);
			}
		}
	}

	public override void AddPeople(BasePeopleCom p)
	{
		if (!isWorkingTime)
		{
			p.GoBackToBirthPosAndDie();
		}
		else
		{
			base.AddPeople(p);
		}
	}

	public void SetIsWorking(bool working)
	{
		// Only the change from working to closed sends everyone queued back and empties the list.
		// The drum is updated on every call.
		if (isWorkingTime && !working)
		{
			for (int i = 0; i < peoples.Count; i++)
			{
				peoples[i].GoBackToBirthPosAndDie();
			}
			peoples.Clear();
		}
		isWorkingTime = working;
		drum.SetIsWorking(isWorkingTime);
	}

	public bool IsWorking()
	{
		return isWorkingTime;
	}
}
