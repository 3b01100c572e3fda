/*
 * Player record save data, with dates kept as TimeUtils date strings. InitDefault stamps the
 * current time into the leave, install, ad-watch and rating fields. It sets the next rating date
 * two hours ahead. It leaves lastSignupDate empty so that the first CanSignup check passes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;

public class PlayerRecordInfo : BaseSaveInfo
{
    public string installGameDate;
    public string lastLeaveGameDate;
    public string lastSignupDate;
    public string nextRateUsDate;
    public bool hasRateUs;
    public int signupDays;
    public List<int> tutorialRecord;
    public string lastWatchADTime;
    public int rewardVideoWatchedNum;
    public int watchVideoNumToday;
    public bool hasRateUsOrRefuseThrice;
    public int RateUsShowTime;
    public string lastRatingPopupDateStr;
    public override void InitDefault()
    {
        lastLeaveGameDate = TimeUtils.GetDateTimeStr();
        installGameDate = TimeUtils.GetDateTimeStr();
        lastWatchADTime = TimeUtils.GetDateTimeStr();
        nextRateUsDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddHours(2));
        hasRateUs = false;
        lastSignupDate = "";
        signupDays = 0;
        tutorialRecord = new List<int>();
        rewardVideoWatchedNum = 0;
        watchVideoNumToday = 0;
        hasRateUsOrRefuseThrice = false;
        RateUsShowTime = 0;
        lastRatingPopupDateStr = TimeUtils.GetDateTimeStr();
    }
}
