/*
 * Checks the static data layer: tables loaded into DataSources and served by DicStatic, the
 * DataRow column parser, event model lookup and random picks, coin spending, and BinStream round
 * trips. Tests that need game state call NewPlayer first. Each table's size is compared against
 * its source file, so a new table field or data line is covered without editing the test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    /// <summary>
    /// InitManagers clears PlayerPrefs and waits until the managers report ready, so DicStatic.Init
    /// and the save load run only after that.
    /// </summary>
    private static PlayerModel NewPlayer()
    {
        GameHarness.InitManagers();
        DicStatic.Init();
        return PlayerModel.GetPlayer(Mgr.saveMgr.Load<PlayerInfo>());
    }

    [Fact]
    public void ProtoManagerFillsEveryTableThatDicStaticAndClonesServe()
    {
        NewPlayer();
        Assert.Equal("ok", Mgr.protoMgr.GetEmfData().status);
        DataSources data = Mgr.protoMgr.GetData();
        // Dropping the first two characters of each DataSources field name gives its file, e.g.
        // m_EvtData reads Resources/Text/EvtData.txt beside the test binaries. Blank lines and
        // lines starting with // are not counted as rows.
        foreach (var field in typeof(DataSources).GetFields())
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "Text", field.Name.Substring(2) + ".txt");
            int rows = File.ReadAllLines(file).Count(l => l.Length > 0 && !l.StartsWith("//"));
            var list = (IList)field.GetValue(data);
            Assert.Equal(rows, list.Count);
            foreach (object row in list)
            {
                // Each row type declares its own Clone, so it is found by reflection. The copy
                // must be a new object with every public field equal to the original.
                object copy = row.GetType().GetMethod("Clone").Invoke(row, null);
                Assert.NotSame(row, copy);
                foreach (var f in row.GetType().GetFields())
                {
                    Assert.Equal(f.GetValue(row), f.GetValue(copy));
                }
            }
        }
        EvtData evt = data.m_EvtData[0];
        Assert.Equal(new[] { "1继续审问", "0退堂" }, evt.Selections);
        Assert.Equal(new[] { "0-1", "1-1" }, evt.SelectionFunction);
        Assert.Equal("李四", evt.CriminalName);
        CityData city = DicStatic.GetCityById(0);
        PrisonData prison = DicStatic.GetPrisonById(city.PrisonId);
        Assert.Equal(new[] { 101, 102 }, prison.RoomIds);
        Assert.Equal(new[] { 0, 0, -1 }, DicStatic.GetPrisonRoomById(prison.RoomIds[1]).InitBeds);
        Assert.Equal(5, DicStatic.GetTortureRoomById(prison.TortureRoomIds[0]).InitTorture.Length);
        Assert.Equal(new[] { 0, 0 }, DicStatic.GetDiningHallById(prison.DiningHallId).InitObjs);
        Assert.Equal(4, DicStatic.GetCapRoomById(city.CapRoomId).MaxCap);
        Assert.Equal(4, DicStatic.GetWaitingRoomById(city.WaitingRoomId).InitSeat.Length);
        Assert.Equal(10000, DicStatic.GetCourtById(city.CourtId).UnlockCost);
        Assert.Equal(1f, DicStatic.GetCapById(1).SuccessRate);
        Assert.Equal("bed_2", DicStatic.GetUpgradeDataById(10111).Name);
        // Ids with no row give null instead of throwing: upgrade 10103 has no row while 10111 has
        // one.
        Assert.Null(DicStatic.GetCityById(9));
        Assert.Null(DicStatic.GetUpgradeDataById(10103));
    }

    [Fact]
    public void DataRowPullsTypedValuesInOrderAndRejectsBadInput()
    {
        // The // line and the trailing blank line endings add no rows, which leaves one row of
        // nine tab-separated columns.
        var table = new DataTable("//a\tb\r\n7\t2.5\t1,-2\t0.5,1\tx,y\t1\t9000000000\t200\tDiningHall\r\n\r\n\n");
        DataRow r = Assert.Single(table);
        // Pull picks its parser from the type of the default passed in and consumes the next
        // column on each call, so these lines must stay in column order.
        Assert.Equal(7, r.Pull(0));
        Assert.Equal(2.5f, r.Pull(0f));
        Assert.Equal(new[] { 1, -2 }, r.Pull(new int[0]));
        Assert.Equal(new[] { 0.5f, 1f }, r.Pull(new float[0]));
        Assert.Equal(new[] { "x", "y" }, r.Pull(new string[0]));
        Assert.True(r.Pull(false));
        Assert.Equal(9000000000L, r.Pull(0L));
        Assert.Equal((byte)200, r.Pull((byte)0));
        Assert.Equal(eRoomId.DiningHall, r.Pull(eRoomId.None));
        // All nine columns are used, so one more Pull throws.
        Assert.Throws<ArgumentOutOfRangeException>(() => r.Pull());

        // "true" is rejected where the column above read "1" as true. An empty list item, 300 for
        // a byte and an unknown enum name fail as well, and BedData.GetData reading past three
        // columns throws.
        Assert.Throws<FormatException>(() => new DataRow("abc").Pull(0));
        Assert.Throws<FormatException>(() => new DataRow("true").Pull(false));
        Assert.Throws<FormatException>(() => new DataRow("1,,2").Pull(new int[0]));
        Assert.Throws<OverflowException>(() => new DataRow("300").Pull((byte)0));
        Assert.Throws<ArgumentException>(() => new DataRow("Kitchen").Pull(eRoomId.None));
        Assert.Throws<ArgumentOutOfRangeException>(() => new BedData().GetData(new DataRow("1\t2\tname")));
    }

    [Fact]
    public void EvtModelFindsByIdSkipsProcessedAndReadsSelections()
    {
        PlayerModel player = NewPlayer();
        EvtModel first = player.GetEvtModelById(0);
        Assert.Equal(eEvtType.Plaintiff, first.GetEvtType());
        // GetRightSelect and GetWrongSelect return the selection that starts with 1 or 0, without
        // that digit, and an empty string when no selection has it.
        Assert.Equal("继续审问", first.GetRightSelect(first.GetSelectionR1()));
        Assert.Equal("退堂", first.GetWrongSelect(first.GetSelectionR1()));
        Assert.Equal("", first.GetRightSelect(new[] { "0a", "2b" }));
        Assert.Equal(eSelectionType.Catch, first.GetSelection1Type());
        Assert.Equal(eEvtRole.Criminal, first.GetSelect1Target());
        Assert.Equal(eSelectionType.Release, first.GetSelection2Type());
        EvtModel second = player.GetEvtModelById(1);
        Assert.Equal(eEvtType.SelectOption, second.GetEvtType());
        Assert.Equal(eEvtRole.Plaintiff, second.GetSelect2Target());
        Assert.Null(player.GetEvtModelById(99));

        // With ids 0 to 3 processed only event 4 is left, so all 20 draws must return it.
        player.info.evt.processedIds = new[] { 0, 1, 2, 3 };
        for (int i = 0; i < 20; i++)
        {
            Assert.Equal(4, player.GetRandomEvtModel().GetId());
        }
        var seen = new HashSet<int>();
        // Over 200 rounds, the two kinds of draw must together reach five distinct ids.
        for (int i = 0; i < 200; i++)
        {
            seen.Add(EvtModel.GetRandomEvtByPositionLv(0, new List<int> { 0, 1, 2, 3, 4 }).GetId());
            seen.Add(EvtModel.GetRandomEvtByPositionLv(-1, new List<int>()).GetId());
        }
        Assert.Equal(5, seen.Count);
    }

    [Fact]
    public void PlayerSpendsOnlyCoinsItHasAndTellsRoomTypeById()
    {
        PlayerModel player = NewPlayer();
        var told = new List<object>();
        EvtDispatcher.AddListener(Events.OnCoinChange, a => told.Add(a[0]));
        int ok = 0, failed = 0;
        // The new player holds 100000 coins. Spending 30000 succeeds and leaves 70000, 70001 is
        // refused without a charge, and 70000 with null callbacks ends at 0. The listener sees
        // only the two new balances.
        player.SpentCoin(30000, () => ok++, () => failed++);
        player.SpentCoin(70001, () => ok++, () => failed++);
        player.SpentCoin(70000, null, null);
        Assert.Equal((1, 1), (ok, failed));
        Assert.Equal(0, player.GetCoin());
        Assert.Equal(new object[] { 70000, 0 }, told);

        Assert.Equal(eRoomId.PrisonRoom, player.GetRoomTypeById(10112));
        Assert.Equal(eRoomId.TortureRoom, player.GetRoomTypeById(201));
        Assert.Equal(eRoomId.DiningHall, player.GetRoomTypeById(30100));
        Assert.Equal(eRoomId.None, player.GetRoomTypeById(401));
    }

    [Fact]
    public void BinStreamReadsBackWhatItWrote()
    {
        // Each Get reads from the front of the list and removes those bytes, so the reads must
        // mirror the writes and the list ends empty.
        var bytes = new List<byte>();
        bytes.AddRange(BinStream.GetBytes(true));
        bytes.AddRange(BinStream.GetBytes((short)-2));
        bytes.AddRange(BinStream.GetBytes((ushort)65000));
        bytes.AddRange(BinStream.GetBytes(-70000));
        bytes.AddRange(BinStream.GetBytes(4000000000u));
        bytes.AddRange(BinStream.GetBytes(-5000000000L));
        bytes.AddRange(BinStream.GetBytes(ulong.MaxValue));
        // The string goes into a fixed 10-byte field and is read back with the same length. The
        // trailing space is not returned, and the byte 9 that follows shows the read took exactly
        // 10 bytes.
        bytes.AddRange(BinStream.GetBytes("李四 ", 10));
        bytes.Add(9);
        Assert.True(BinStream.GetBool(bytes));
        Assert.Equal(-2, BinStream.GetInt16(bytes));
        Assert.Equal(65000, BinStream.GetUInt16(bytes));
        Assert.Equal(-70000, BinStream.GetInt32(bytes));
        Assert.Equal(4000000000u, BinStream.GetUInt32(bytes));
        Assert.Equal(-5000000000L, BinStream.GetInt64(bytes));
        Assert.Equal(ulong.MaxValue, BinStream.GetUInt64(bytes));
        Assert.Equal("李四", BinStream.GetString(bytes, 10));
        Assert.Equal(9, BinStream.GetByte(bytes));
        Assert.Empty(bytes);
    }
}
