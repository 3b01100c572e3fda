/*
 * Drives room unlocking and item upgrading through the built city scene. Rooms are found under the
 * Prison object and clicked through their OnClick method. Buttons go through Click, which invokes
 * onClick and then advances one engine step. Coin checks read either the player data directly or
 * the TopPanel label, so they confirm both the charge and the UI refresh. Each test starts a city
 * with a fresh save, sets coins directly on the player, and ends by restarting with keepSave to
 * show the change was stored.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RoomTests
{
    private static T Room<T>(string name) where T : BaseUnlockRoomCom
    {
        return GameObject.Find("Prison/" + name).GetComponent<T>();
    }

    private static string Coins()
    {
        // Reads the coin label instead of the player data, which also checks that the top panel
        // refreshed after a purchase.
        return Mgr.uiMgr.Get<TopPanel>().m_panel.CoinNumTxt.text;
    }

    /// <summary>
    /// The step after the click lets frame-driven work triggered by the click run before the test
    /// asserts.
    /// </summary>
    private static void Click(UnityEngine.UI.Button btn)
    {
        btn.onClick.Invoke();
        EngineLoop.Step(0.02f);
    }

    [Fact]
    public void LockedRoomOpensUnlockPanelThatPaysUnlocksAndSaves()
    {
        GameHarness.StartCity();
        var room = Room<PrisonRoomCom>("PrisonRoom2");
        Assert.False(room.IsUnlocked());
        // SendMessage calls the room's OnClick by name, the same entry point a tap on the room
        // uses.
        room.SendMessage("OnClick");
        EngineLoop.Step(0.02f);
        var unlock = Mgr.uiMgr.Get<UnlockPanel>();
        Assert.NotNull(unlock);
        // A locked room opens only the unlock panel, priced at 10000.
        Assert.Equal("10000", unlock.m_panel.CoinTxt.text);
        Assert.Null(Mgr.uiMgr.Get<UpgradePanel>());

        // 9999 is one coin short of 10000, so the unlock is refused, coins stay at 9999 and the
        // panel stays open.
        DataStatic.player.SetCoin(9999);
        Click(unlock.m_panel.UnlockBtn);
        Assert.False(room.IsUnlocked());
        Assert.Equal(9999, DataStatic.player.GetCoin());
        Assert.NotNull(Mgr.uiMgr.Get<UnlockPanel>());

        // 100000 - 10000 = 90000. RunFor gives the unlock panel time to close before the upgrade
        // panel is read.
        DataStatic.player.SetCoin(100000);
        Click(unlock.m_panel.UnlockBtn);
        EngineLoop.RunFor(1f);
        Assert.True(room.IsUnlocked());
        Assert.Equal("90000", Coins());
        Assert.Null(Mgr.uiMgr.Get<UnlockPanel>());
        var upgrade = Mgr.uiMgr.Get<UpgradePanel>();
        Assert.Equal(3, upgrade.upgradeBtns.Count);
        Assert.Equal("Lv.1", upgrade.m_panel.itemLevelTxt.text);

        // Restarting from the kept save must show the room unlocked and the 90000 coins.
        GameHarness.StartCity(keepSave: true);
        Assert.True(Room<PrisonRoomCom>("PrisonRoom2").IsUnlocked());
        Assert.Equal(90000, DataStatic.player.GetCoin());
    }

    [Fact]
    public void UpgradePanelUnlocksAndUpgradesItemsUpToTheTopLevel()
    {
        GameHarness.StartCity();
        var room = Room<PrisonRoomCom>("PrisonRoom1");
        room.SendMessage("OnClick");
        EngineLoop.Step(0.02f);
        var panel = Mgr.uiMgr.Get<UpgradePanel>();
        var ui = panel.m_panel;
        // The label shows level + 1, so items 0 and 1 at level 0 read "Lv.1" and the locked item
        // 2, at level -1, reads "Lv.0". The first item button starts selected.
        Assert.Equal(new[] { "Lv.1", "Lv.1", "Lv.0" }, panel.upgradeBtns.ConvertAll(b => b.LevelTxt.text));
        Assert.True(panel.upgradeBtns[0].SelectedGo.activeSelf);

        // Selecting the locked item shows the unlock button priced at 1000 in place of the upgrade
        // button. Its level-0 object is already active in the room.
        Click(panel.upgradeBtns[2].Btn);
        Assert.True(ui.unlockBtn.gameObject.activeSelf);
        Assert.False(ui.upgradeBtn.gameObject.activeSelf);
        Assert.Equal("1000", ui.itemUnlockPriceTxt.text);
        Assert.True(room.unlockableObjs[2].levels[0].activeSelf);

        // 999 is below the 1000 price, so the item stays at level -1 and no coins are taken.
        DataStatic.player.SetCoin(999);
        Click(ui.unlockBtn);
        Assert.Equal(-1, room.unlockableObjs[2].GetLv());
        Assert.Equal("999", Coins());

        // 100000 - 1000 = 99000. The item moves to level 0, and both the detail label and the item
        // button read "Lv.1".
        DataStatic.player.SetCoin(100000);
        Click(ui.unlockBtn);
        Assert.Equal(0, room.unlockableObjs[2].GetLv());
        Assert.Equal("99000", Coins());
        Assert.Equal("Lv.1", ui.itemLevelTxt.text);
        Assert.Equal("Lv.1", Mgr.uiMgr.Get<UpgradePanel>().upgradeBtns[2].LevelTxt.text);
        Assert.False(ui.unlockBtn.gameObject.activeSelf);
        Assert.True(ui.upgradeBtn.gameObject.activeSelf);

        // Two upgrades total 2500, since 99000 - 2500 = 96500. The second one costs 2000, so the
        // first costs 500. Level 2 is the top level, so both purchase buttons hide and levels[2]
        // shows in the room.
        Click(ui.upgradeBtn);
        Assert.Equal("2000", ui.itemUpgradePriceTxt.text);
        Click(ui.upgradeBtn);
        Assert.Equal(new[] { 0, 0, 2 }, DataStatic.player.GetLastCityModel().GetPrisonRoomById(0).GetObjLvs());
        Assert.Equal("96500", Coins());
        Assert.Equal("床铺·高级", ui.itemTitleTxt.text);
        Assert.False(ui.unlockBtn.gameObject.activeSelf);
        Assert.False(ui.upgradeBtn.gameObject.activeSelf);
        Assert.True(room.unlockableObjs[2].levels[2].activeSelf);
        // The hire and upgrade tabs show their own container and hide the other.
        Click(ui.HireBtn.inactiveBtn);
        Assert.True(ui.hireContainer.activeSelf && !ui.upgradeContainer.activeSelf);
        Click(ui.UpgradeTabBtn.inactiveBtn);
        Assert.True(ui.upgradeContainer.activeSelf && !ui.hireContainer.activeSelf);

        // RunFor lets the close animation finish before the panel is expected to be gone.
        Click(ui.CloseBtn);
        EngineLoop.RunFor(1f);
        Assert.Null(Mgr.uiMgr.Get<UpgradePanel>());
        GameHarness.StartCity(keepSave: true);
        Assert.Equal(2, Room<PrisonRoomCom>("PrisonRoom1").unlockableObjs[2].GetLv());
        Assert.Equal(96500, DataStatic.player.GetCoin());
    }

    [Fact]
    public void ItemCostsAndRoomTypeFollowTheData()
    {
        GameHarness.StartCity();
        var hall = Room<DiningHallCom>("DiningHall");
        // The dining hall has two upgrade models. The second one holds data ids 30110 to 30112 and
        // reports data id 301, room 0, item 1 and level 0.
        var models = hall.GetUpgradeModels();
        Assert.Equal(2, models.Count);
        Assert.Equal(new[] { 30110, 30111, 30112 }, models[1].upgradeDatas.ConvertAll(d => d.Id));
        Assert.Equal((301, 0, 1, 0), (models[1].GetDataId(), models[1].GetRoomId(), models[1].itemId, models[1].level));

        // A model built at level -1 is locked. It reports the unlock cost 1000, the upgrade cost
        // 500 and the first level's name and info, and it has no current upgrade data.
        var locked = new UpgradeModel(models[0].upgradeDatas, 301, 0, 0, -1);
        Assert.Equal((1000, 500, "饭桌·初级", "破旧的饭桌"), (locked.GetUnlockCost(), locked.GetUpgradeCost(), locked.GetCurrentLvNameStr(), locked.GetCurrentLvInfo()));
        Assert.Null(locked.GetCurrentUpgradeData());
        // With three data entries, level 2 is the maximum and still reports the upgrade cost 5000,
        // while level 1 is not the maximum.
        var top = new UpgradeModel(models[0].upgradeDatas, 301, 0, 0, 2);
        Assert.Equal((true, 5000), (top.IsMaxLv(), top.GetUpgradeCost()));
        Assert.False(new UpgradeModel(models[0].upgradeDatas, 301, 0, 0, 1).IsMaxLv());

        var player = DataStatic.player;
        var kinds = new List<eRoomId>();
        // Ids 101 and 102 map to prison rooms, 201 to the torture room and 301 to the dining hall.
        // Both 0 and 999 map to None.
        foreach (int id in new[] { 101, 102, 201, 301, 0, 999 })
        {
            kinds.Add(player.GetRoomTypeById(id));
        }
        Assert.Equal(new[] { eRoomId.PrisonRoom, eRoomId.PrisonRoom, eRoomId.TortureRoom, eRoomId.DiningHall, eRoomId.None, eRoomId.None }, kinds);

        // UpgradeItem takes the data id, the room id and the item index. It raises dining hall
        // item 1 and torture room item 4 from 0 to 1.
        player.UpgradeItem(301, 0, 1);
        player.UpgradeItem(201, 0, 4);
        Assert.Equal(new[] { 0, 1 }, player.GetLastCityModel().GetDiningHallById(0).GetObjLvs());
        Assert.Equal(new[] { 0, 0, 0, 0, 1 }, player.GetLastCityModel().GetTortureRoomById(0).GetObjLvs());

        var fresh = new PlayerInfo();
        fresh.InitDefault();
        // An upgrade through a fresh player's model must leave the static table's InitObjs at {0,
        // 0}.
        PlayerModel.GetPlayer(fresh).UpgradeItem(301, 0, 1);
        Assert.Equal(new[] { 0, 0 }, DicStatic.GetDiningHallById(301).InitObjs);
    }
}
