/*
 * Static helpers for the player record: each call loads PlayerRecordInfo through Mgr.saveMgr,
 * reads or changes fields, and saves only when it changed something. Nothing is cached between
 * calls, so every method sees the latest saved state. Dates are kept as strings and converted with
 * TimeUtils on each read. The logic matches PlayerRecordModel, which works on a held instance
 * instead.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PlayerStatic
{
    public static void RecordWatchRewardAD()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        pinfo.rewardVideoWatchedNum += 1;
        // The last watch time is read before it is overwritten below, so the daily count can tell
        // a new day from the same day.
        DateTime lastDate = TimeUtils.GetDateTime(pinfo.lastWatchADTime);
        if (lastDate.Date != DateTime.Today)
        {
            // First watch on a new day: a count of 4 from yesterday restarts at 1.
            pinfo.watchVideoNumToday = 1;
        }
        else
        {
            pinfo.watchVideoNumToday += 1;
        }
        pinfo.lastWatchADTime = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save(pinfo);
    }

    public static DateTime GetLastWatchADTime()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(pinfo.lastWatchADTime);
    }

    public static int GetTodayWatchRewardADTime()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return pinfo.watchVideoNumToday;
    }

    public static int GetInstallDays()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // Whole days of the span between now and the install date as TimeUtils.GetTimeSub returns
        // it.
        return TimeUtils.GetTimeSub(DateTime.Now, TimeUtils.GetDateTime(pinfo.installGameDate)).Days;
    }

    public static DateTime GetInstallGameDate()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        return TimeUtils.GetDateTime(pinfo.installGameDate);
    }

    public static void RecordLastLeaveGame()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        pinfo.lastLeaveGameDate = TimeUtils.GetDateTimeStr();
        Mgr.saveMgr.Save(pinfo);
    }

    public static int GetOfflineMins()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        DateTime lastTime = TimeUtils.GetDateTime(pinfo.lastLeaveGameDate);
        // A leave time in the future, such as after the device clock is set back, yields 0
        // minutes.
        if (lastTime > DateTime.Now)
        {
            return 0;
        }
        else
        {
            // The int cast drops the fractional part: 90.7 minutes become 90.
            return (int)TimeUtils.GetTimeSub(lastTime, DateTime.Now).TotalMinutes;
        }
    }

    public static bool Signup()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // CanSignup loads the record again; the record saved below is the one loaded on the line
        // above.
        if (CanSignup())
        {
            pinfo.lastSignupDate = TimeUtils.GetDateTimeStr();
            pinfo.signupDays++;
            Mgr.saveMgr.Save(pinfo);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static int GetSignupDays()
    {
        return Mgr.saveMgr.Load<PlayerRecordInfo>().signupDays;
    }

    public static bool CanSignup()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        if (string.IsNullOrEmpty(pinfo.lastSignupDate))
        {
            return true;
        }
        // In the same or a later year, signup is allowed only on a later day of the year; day 100
        // against day 100 refuses. An earlier year, such as last signup on 31 December and today 1
        // January, always allows it.
        if (TimeUtils.GetDateTime(pinfo.lastSignupDate).Year >= DateTime.Now.Year)
        {
            return TimeUtils.GetDateTime(pinfo.lastSignupDate).DayOfYear < DateTime.Now.DayOfYear;
        }
        return true;
    }

    public static TimeSpan GetLastLeaveGameTime()
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // Builds a span from the absolute tick count of the leave date, which is the time from
        // year 1 to that moment, not the time since leaving.
        return new TimeSpan(TimeUtils.GetDateTime(pinfo.lastLeaveGameDate).Ticks);
    }

    public static void SetHasRateUs(bool flag)
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        pinfo.hasRateUs = flag;
        Mgr.saveMgr.Save(pinfo);
    }

    public static bool HasRateUs()
    {
        return Mgr.saveMgr.Load<PlayerRecordInfo>().hasRateUs;
    }

    public static DateTime GetNextRateUsTime()
    {
        return TimeUtils.GetDateTime(Mgr.saveMgr.Load<PlayerRecordInfo>().nextRateUsDate);
    }

    public static void AddRateTimeAfterHour(float h)
    {
        PlayerRecordInfo pinfo = Mgr.saveMgr.Load<PlayerRecordInfo>();
        // The next rating time is now plus h hours: h = 2.5 sets it 2 hours 30 minutes ahead.
        pinfo.nextRateUsDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddHours(h));
        Mgr.saveMgr.Save(pinfo);
    }
}
