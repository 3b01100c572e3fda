/*
 * Wraps one PlayerRecordInfo for in-memory reads and updates, with the same watch-count, offline,
 * signup and leave-time rules as PlayerStatic. GetPlayerRecord or Init must run first, because
 * every method dereferences the held record. Most mutators write the record back through Save
 * right away. Signup does not, so its change only persists when a later Save runs. The rating
 * popup is offered until it has been shown three times or RatingPopupSuccess runs, with at least 8
 * hours between showings.
 */
using System;
using DG.Tweening;
public class PlayerRecordModel
{
    /// <summary>
    /// Shared reference to the record; Save writes this same object, so edits made elsewhere to it
    /// are saved too.
    /// </summary>
    private PlayerRecordInfo info;

    public static PlayerRecordModel GetPlayerRecord(PlayerRecordInfo pinfo)
    {
        PlayerRecordModel pm = new PlayerRecordModel();
        pm.Init(pinfo);
        return pm;
    }

    public void Init(PlayerRecordInfo pinfo)
    {
        info = pinfo;
    }

    public void RecordWatchRewardAD()
    {
        info.rewardVideoWatchedNum += 1;
        DateTime lastDate = TimeUtils.GetDateTime(info.lastWatchADTime);
        if (lastDate.Date != DateTime.Today)
        {
            info.watchVideoNumToday = 1;
        }
        else
        {
            info.watchVideoNumToday += 1;
        }
        info.lastWatchADTime = TimeUtils.GetDateTimeStr();
        Save();
    }

    public int GetWatchRewardADTime()
    {
        return info.rewardVideoWatchedNum;
    }

    public DateTime GetLastWatchADTime()
    {
        return TimeUtils.GetDateTime(info.lastWatchADTime);
    }

    public int GetTodayWatchRewardADTime()
    {
        return info.watchVideoNumToday;
    }

    public int GetInstallDays()
    {
        return TimeUtils.GetTimeSub(DateTime.Now, TimeUtils.GetDateTime(info.installGameDate)).Days;
    }

    public DateTime GetInstallGameDate()
    {
        return TimeUtils.GetDateTime(info.installGameDate);
    }

    public void RecordLastLeaveGame()
    {
        info.lastLeaveGameDate = TimeUtils.GetDateTimeStr();
        Save();
    }

    public int GetOfflineMins()
    {
        DateTime lastTime = TimeUtils.GetDateTime(info.lastLeaveGameDate);
        if (lastTime > DateTime.Now)
        {
            return 0;
        }
        else
        {
            return (int)TimeUtils.GetTimeSub(lastTime, DateTime.Now).TotalMinutes;
        }
    }

    public bool Signup()
    {
        if (CanSignup())
        {
            // Unlike the other mutators, this does not call Save.
            info.lastSignupDate = TimeUtils.GetDateTimeStr();
            info.signupDays++;
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetSignupDays()
    {
        return info.signupDays;
    }

    public bool CanSignup()
    {
        if (string.IsNullOrEmpty(info.lastSignupDate))
        {
            return true;
        }
        if (TimeUtils.GetDateTime(info.lastSignupDate).Year >= DateTime.Now.Year)
        {
            return TimeUtils.GetDateTime(info.lastSignupDate).DayOfYear < DateTime.Now.DayOfYear;
        }
        return true;
    }

    public TimeSpan GetLastLeaveGameTime()
    {
        return new TimeSpan(TimeUtils.GetDateTime(info.lastLeaveGameDate).Ticks);
    }

    public bool CanRatingPopup()
    {
        // Once set, by a success or by the third showing, the popup is never offered again.
        if (info.hasRateUsOrRefuseThrice)
        {
            return false;
        }
        // A record that has never shown the popup allows it at once, ignoring the stored date.
        if (info.RateUsShowTime == 0)
        {
            return true;
        }
        else
        {
            DateTime last = TimeUtils.GetDateTime(info.lastRatingPopupDateStr);
            // After a showing at 10:00, the popup is allowed again from 18:00.
            return TimeUtils.GetTimeSub(DateTime.Now, last).TotalHours >= 8;
        }
    }

    public void AddRatingPopupTimes()
    {
        info.RateUsShowTime++;
        info.lastRatingPopupDateStr = TimeUtils.GetDateTimeStr();
        // Counts from 0: the third call sets the count to 3 and closes the popup for good.
        if (info.RateUsShowTime >= 3)
        {
            info.hasRateUsOrRefuseThrice = true;
        }
        Save();
    }

    public void RatingPopupSuccess()
    {
        info.hasRateUsOrRefuseThrice = true;
        Save();
    }

    public void Save()
    {
        Mgr.saveMgr.Save(info);
    }
}
