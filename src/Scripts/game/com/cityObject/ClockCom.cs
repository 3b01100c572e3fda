/*
 * Advances an in-game day clock by ten minutes every tenMinCostSec seconds of real time. The
 * running total wraps at 1440 minutes, and each tick is broadcast as OnTodayTimeFly with a DayTime
 * split from that total. SetStop pauses the ticking.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayTime
{
	public int hour;

	public int min;

	public DayTime(int h, int m)
	{
		hour = h;
		min = m;
	}
}
public class ClockCom : MonoSingleton<ClockCom>
{
	private int maxMinToday = 1440;

	public float tenMinCostSec = 1f;

	public int minTotalToday;

	private float lastTimeClock;

	private bool isStop;

	public int hourToday;

	public int minToday;

	private void Update()
	{
		if (!isStop && Time.time - tenMinCostSec > lastTimeClock)
		{
			lastTimeClock = Time.time;
			AddMin(10);
		}
	}

	private void AddMin(int min)
	{
		minTotalToday += min;
		// Because minutes arrive ten at a time, one subtraction is enough to wrap. For example,
		// 1430 + 10 = 1440 becomes 0.
		if (minTotalToday >= maxMinToday)
		{
			minTotalToday -= maxMinToday;
		}
		EvtDispatcher.Trigger(Events.OnTodayTimeFly, GetDayTimeByMin(minTotalToday));
	}

	public bool IsWorkingTime(List<int> workingHours)
	{
		return true;
	}

	public void SetStop(bool stop)
	{
		isStop = stop;
	}

	private DayTime GetDayTimeByMin(int m)
	{
		// Splits on 120. For example, m = 250 gives hour 2 and min 10.
		int min = m % 120;
		return new DayTime(m / 120, min);
	}
}
