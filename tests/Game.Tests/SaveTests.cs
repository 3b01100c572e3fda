/*
 * Checks the save layer. Mgr.saveMgr maps each save type to a key under persistentDataPath, stores
 * it in PlayerPrefs in a form without a raw '{', and must hand the same values back after Restart.
 * Restart resets the engine with the save kept, re-runs Mgr.inst.Init and waits up to 10 seconds
 * for its completion callback. SaveStatic, SignupUtils, PlayerStatic and the record models all sit
 * on these stores. A value read back after Restart or a fresh Load therefore shows that a call
 * wrote through to storage, not just to a live object.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    private static void Restart()
    {
        GameHarness.Reset(keepSave: true);
        bool ready = false;
        // Init reports completion through the callback, so the flag is the only signal that
        // managers are usable.
        Mgr.inst.Init(() => ready = true);
        Assert.True(EngineLoop.RunUntil(() => ready, 10f), "managers not ready");
    }

    private static string Ago(double hours)
    {
        // Formats a moment the given number of hours in the past, in the same string form the
        // record's date fields use.
        return TimeUtils.GetDateTimeStr(DateTime.Now.AddHours(-hours));
    }

    /// <summary>
    /// A load, edit and save round trip, so the PlayerStatic and SignupUtils calls that follow see
    /// the edited fields.
    /// </summary>
    private static void EditRecord(Action<PlayerRecordInfo> edit)
    {
        var info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        edit(info);
        Mgr.saveMgr.Save(info);
    }

    [Fact]
    public void EverySaveTypeKeepsItsValuesEncryptedAcrossARestart()
    {
        GameHarness.InitManagers();
        DicStatic.Init();
        var save = Mgr.saveMgr;
        // A fresh store has no ShopInfo, and each type's key is its file name under
        // persistentDataPath.
        Assert.False(save.IsExist<ShopInfo>());
        Assert.Equal(Application.persistentDataPath + "/playerinfo.sav", save.GetPath<PlayerInfo>());
        Assert.Equal(Application.persistentDataPath + "/setting.sav", save.GetPath<SettingInfo>());
        Assert.Equal(Application.persistentDataPath + "/playerrecord.sav", save.GetPath<PlayerRecordInfo>());

        SaveStatic.Init();
        // Before anything is saved, the defaults are 100000 coins and sound on.
        Assert.Equal(100000, SaveStatic.GetPlayerinfoCoin());
        Assert.True(SaveStatic.GetSettinginfoSound());
        // The setters alone are not checked. SavePlayerInfo and SaveSettingInfo write them, and
        // the values are read back after Restart.
        SaveStatic.SavePlayerinfoCoin(1234);
        SaveStatic.SavePlayerinfoGem(56);
        SaveStatic.SavePlayerinfoKeyWord(7);
        SaveStatic.SavePlayerinfoCreateDataStr("2024-01-02");
        SaveStatic.SavePlayerInfo();
        SaveStatic.SaveSettinginfoSound(false);
        SaveStatic.SaveSettinginfoBgm(false);
        SaveStatic.SaveSettingInfo();

        Assert.False(save.Load<ShopInfo>().hasNoAds);
        Assert.False(save.Load<TutorialInfo>().hasFinishNewTutorial);
        Assert.Empty(save.Load<RedPointInfo>().redpoints);
        var record = save.Load<PlayerRecordInfo>();
        Assert.Equal(0, record.signupDays);
        Assert.Equal("", record.lastSignupDate);
        save.Save(new ShopInfo { hasNoAds = true });
        save.Save(new TutorialInfo { hasFinishNewTutorial = true });
        var red = new RedPointInfo();
        red.redpoints.Add(new RedPoint("a/b", eRedPointType.None));
        save.Save(red);
        record.rewardVideoWatchedNum = 9;
        save.Save(record);
        // The PlayerPrefs key is the full path. The stored string holds no '{', so it is not plain
        // JSON text.
        foreach (string path in new[] { save.GetPath<ShopInfo>(), save.GetPath<TutorialInfo>(), save.GetPath<RedPointInfo>() })
        {
            Assert.True(PlayerPrefs.HasKey(path));
            Assert.DoesNotContain("{", PlayerPrefs.GetString(path));
        }
        // All three types must use different keys, or their saves would overwrite each other.
        Assert.Equal(3, new[] { save.GetPath<ShopInfo>(), save.GetPath<TutorialInfo>(), save.GetPath<RedPointInfo>() }.Distinct().Count());

        Restart();
        // After Restart, the prefs file on disk contains the shop key.
        Assert.Contains("shop.sav", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
        save = Mgr.saveMgr;
        SaveStatic.Init();
        Assert.Equal(1234, SaveStatic.GetPlayerinfoCoin());
        Assert.Equal(56, SaveStatic.GetPlayerinfoGem());
        Assert.Equal(7, SaveStatic.GetPlayerinfoKeyWord());
        Assert.Equal("2024-01-02", SaveStatic.GetPlayerinfoCreateDataStr());
        Assert.False(SaveStatic.GetSettinginfoSound());
        Assert.False(SaveStatic.GetSettinginfoBgm());
        // Vibrate was never changed, so it keeps its default of true.
        Assert.True(SaveStatic.GetSettinginfoVibrate());
        Assert.True(save.IsExist<ShopInfo>());
        Assert.True(save.Load<ShopInfo>().hasNoAds);
        Assert.True(save.Load<TutorialInfo>().hasFinishNewTutorial);
        Assert.Equal("a/b", Assert.Single(save.Load<RedPointInfo>().redpoints).path);
        Assert.Equal(9, save.Load<PlayerRecordInfo>().rewardVideoWatchedNum);
        // Loading PlayerInfo directly sees the coin written through SaveStatic, so both go through
        // the same store.
        Assert.Equal(1234, save.Load<PlayerInfo>().coin);
    }

    [Fact]
    public void PlayerRecordsSignupShopTutorialAndKeyValues()
    {
        GameHarness.InitManagers();
        // The first signup on a fresh record succeeds, and a second one on the same day is
        // refused, leaving 1 day.
        Assert.True(SignupUtils.CanSignup());
        Assert.True(SignupUtils.Signup());
        Assert.False(SignupUtils.Signup());
        Assert.Equal(1, SignupUtils.GetSignupDays());

        // These setters are only checked after Restart, so each must save its record itself.
        ShopModel.GetShop(Mgr.saveMgr.Load<ShopInfo>()).SetNoad(true);
        TutorialModel.GetTutorial(Mgr.saveMgr.Load<TutorialInfo>()).SetFinishNewIslandTutorial(true);
        var model = PlayerRecordModel.GetPlayerRecord(Mgr.saveMgr.Load<PlayerRecordInfo>());
        model.RecordWatchRewardAD();
        model.RecordWatchRewardAD();

        Restart();
        Assert.False(SignupUtils.CanSignup());
        Assert.False(SignupUtils.Signup());
        Assert.Equal(1, SignupUtils.GetSignupDays());
        Assert.True(ShopModel.GetShop(Mgr.saveMgr.Load<ShopInfo>()).HasNoad());
        Assert.True(TutorialModel.GetTutorial(Mgr.saveMgr.Load<TutorialInfo>()).HasFinishNewIslandTutorial());
        model = PlayerRecordModel.GetPlayerRecord(Mgr.saveMgr.Load<PlayerRecordInfo>());
        // Two watches count toward both the total and today's count. A record installed today
        // reports 0 install days.
        Assert.Equal(2, model.GetWatchRewardADTime());
        Assert.Equal(2, model.GetTodayWatchRewardADTime());
        Assert.Equal(0, model.GetInstallDays());

        // Setting "a" twice keeps only the last value, deleting "b" makes it absent with a null
        // value, and one entry remains.
        var records = new RecordInfo();
        records.SetKey("a", "1");
        records.SetKey("b", "2");
        records.SetKey("a", "3");
        records.DeleteKey("b");
        Assert.Equal("3", records.GetKey("a"));
        Assert.False(records.HasKey("b"));
        Assert.Null(records.GetKey("b"));
        Assert.Single(records.datas);
    }

    /// <summary>
    /// The values cover a small positive number, 4000000000 (above int.MaxValue but within uint
    /// range) and a negative number.
    /// </summary>
    private class LongRecord
    {
        public long small;
        public long big;
        public long negative;
    }

    [Fact]
    public void RegisteredImportersReadIntAndUintNumbersIntoLongFields()
    {
        GameHarness.Reset();
        // The importers must be registered before GetData reads numbers back into long fields.
        JsonExtension.RegisterImporters();
        PlayerPrefsHelper.SetData("longs.sav", new LongRecord { small = 5, big = 4000000000, negative = -7 });
        var back = PlayerPrefsHelper.GetData<LongRecord>("longs.sav");
        Assert.Equal(5, back.small);
        Assert.Equal(4000000000, back.big);
        Assert.Equal(-7, back.negative);
    }

    [Fact]
    public void TypeWithoutPathThrows()
    {
        GameHarness.InitManagers();
        // RecordInfo and EvtRecordInfo have no save path, so Load, Save and IsExist throw, and
        // Load's message names the type.
        Assert.Contains("RecordInfo", Assert.Throws<Exception>(() => Mgr.saveMgr.Load<RecordInfo>()).Message);
        Assert.Throws<Exception>(() => Mgr.saveMgr.Save(new EvtRecordInfo()));
        Assert.Throws<Exception>(() => Mgr.saveMgr.IsExist<RecordInfo>());
    }

    [Fact]
    public void RatePopupWaitsEightHoursAndStopsAfterThreeRefusalsOrARating()
    {
        GameHarness.InitManagers();
        var info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        var model = PlayerRecordModel.GetPlayerRecord(info);
        // A fresh record may show the popup. After one popup, the stored date is recent and blocks
        // the next one.
        Assert.True(model.CanRatingPopup());
        model.AddRatingPopupTimes();
        Assert.False(model.CanRatingPopup());
        // The model reads the same info object, so editing its date string directly changes the
        // result. 7.9 hours ago is inside the eight-hour wait and 8.1 hours is past it.
        info.lastRatingPopupDateStr = Ago(7.9);
        Assert.False(model.CanRatingPopup());
        info.lastRatingPopupDateStr = Ago(8.1);
        Assert.True(model.CanRatingPopup());
        // After three popups in all, the popup is refused even 100 hours later, and the stored
        // flag is true.
        model.AddRatingPopupTimes();
        model.AddRatingPopupTimes();
        info.lastRatingPopupDateStr = Ago(100);
        Assert.False(model.CanRatingPopup());
        Assert.True(Mgr.saveMgr.Load<PlayerRecordInfo>().hasRateUsOrRefuseThrice);

        var fresh = new PlayerRecordInfo();
        fresh.InitDefault();
        // RatingPopupSuccess runs on a separate fresh record, and the stored record must still
        // refuse the popup.
        PlayerRecordModel.GetPlayerRecord(fresh).RatingPopupSuccess();
        Assert.False(PlayerRecordModel.GetPlayerRecord(Mgr.saveMgr.Load<PlayerRecordInfo>()).CanRatingPopup());

        Assert.False(PlayerStatic.HasRateUs());
        // With no rating yet, the next rate time lies more than 1.9 hours ahead.
        // AddRateTimeAfterHour(5) moves it to about five hours from now, and the 4.9 to 5.1 window
        // allows for elapsed test time.
        Assert.True(PlayerStatic.GetNextRateUsTime() > DateTime.Now.AddHours(1.9));
        PlayerStatic.SetHasRateUs(true);
        PlayerStatic.AddRateTimeAfterHour(5);
        Assert.True(PlayerStatic.HasRateUs());
        Assert.InRange((PlayerStatic.GetNextRateUsTime() - DateTime.Now).TotalHours, 4.9, 5.1);
    }

    [Fact]
    public void SignupOnANewDayAdsPerDayOfflineMinutesAndInstallDays()
    {
        GameHarness.InitManagers();
        // A signup dated today blocks signing up. One dated yesterday allows exactly one.
        EditRecord(r => r.lastSignupDate = TimeUtils.GetDateTimeStr(DateTime.Today));
        Assert.False(PlayerStatic.CanSignup());
        EditRecord(r => r.lastSignupDate = TimeUtils.GetDateTimeStr(DateTime.Today.AddDays(-1)));
        Assert.True(PlayerStatic.Signup());
        Assert.False(PlayerStatic.Signup());
        // December 31 of the previous year crosses a year boundary and still counts as an earlier
        // day. This is the second successful signup, so the total is 2.
        EditRecord(r => r.lastSignupDate = TimeUtils.GetDateTimeStr(new DateTime(DateTime.Now.Year - 1, 12, 31)));
        Assert.True(SignupUtils.Signup());
        Assert.Equal(2, SignupUtils.GetSignupDays());

        EditRecord(r =>
        {
            // The last ad was watched three hours before midnight, so yesterday, with 5 watches
            // counted. The install was 73 hours ago and the player left 1.5 hours ago.
            r.lastWatchADTime = TimeUtils.GetDateTimeStr(DateTime.Today.AddHours(-3));
            r.watchVideoNumToday = 5;
            r.installGameDate = Ago(24 * 3 + 1);
            r.lastLeaveGameDate = Ago(1.5);
        });
        // The first watch on a new day restarts today's count at 1 rather than raising 5 to 6.
        PlayerStatic.RecordWatchRewardAD();
        Assert.Equal(1, PlayerStatic.GetTodayWatchRewardADTime());
        PlayerStatic.RecordWatchRewardAD();
        Assert.Equal(2, PlayerStatic.GetTodayWatchRewardADTime());
        Assert.True((DateTime.Now - PlayerStatic.GetLastWatchADTime()).TotalMinutes < 1);
        // 73 hours counts as 3 whole days, and 1.5 hours gives 90 offline minutes.
        Assert.Equal(3, PlayerStatic.GetInstallDays());
        Assert.Equal(90, PlayerStatic.GetOfflineMins());

        var model = PlayerRecordModel.GetPlayerRecord(Mgr.saveMgr.Load<PlayerRecordInfo>());
        Assert.Equal(3, model.GetInstallDays());
        Assert.Equal(90, model.GetOfflineMins());
        var info = Mgr.saveMgr.Load<PlayerRecordInfo>();
        info.lastWatchADTime = TimeUtils.GetDateTimeStr(DateTime.Today.AddHours(-3));
        // A leave date one hour in the future gives 0 offline minutes, not a negative count.
        info.lastLeaveGameDate = TimeUtils.GetDateTimeStr(DateTime.Now.AddHours(1));
        model = PlayerRecordModel.GetPlayerRecord(info);
        Assert.Equal(0, model.GetOfflineMins());
        // On this copy, the last watch is again yesterday, so today's count restarts at 2. The
        // stored total of 2 plus these two makes 4.
        model.RecordWatchRewardAD();
        model.RecordWatchRewardAD();
        Assert.Equal(2, model.GetTodayWatchRewardADTime());
        Assert.Equal(4, model.GetWatchRewardADTime());
        // RecordLastLeaveGame stores the current time, which PlayerStatic then reads as 0 offline
        // minutes.
        model.RecordLastLeaveGame();
        Assert.Equal(0, PlayerStatic.GetOfflineMins());
    }
}
