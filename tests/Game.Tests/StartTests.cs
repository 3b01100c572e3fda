/*
 * Starts the city on a fresh save and checks that the prison component shares city 0's prison data
 * object, the default room states and the TopPanel labels. Then it saves a coin change and shows
 * it after a restart.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensCityWithDefaultsThenLoadsTheSavedGame()
    {
        var city = GameHarness.StartCity();
        Assert.Same(DataStatic.player.cities[0].prison, city.prison.model);
        Assert.True(GameObject.Find("Prison/PrisonRoom1/Bed0/L0").activeSelf);
        Assert.Equal(-1, city.prison.prisonRooms[0].unlockableObjs[2].GetLv());
        Assert.False(city.prison.prisonRooms[1].IsUnlocked());
        Assert.NotNull(Mgr.uiMgr.Get<MainPanel>());
        Assert.Equal("100000", Text("TopPanel/Root/CoinContainer/BGImg/CoinNumTxt"));
        Assert.Equal("200", Text("TopPanel/Root/GemContainer/BGImg/GemNumTxt"));
        Assert.Equal("需改造10人", Text("TopPanel/Root/PrisonerContainer/BGImg/PrisonerTargetTxt"));

        DataStatic.player.SetCoin(1234);
        DataStatic.player.Save();
        GameHarness.StartCity(keepSave: true);
        Assert.Equal("1234", Text("TopPanel/Root/CoinContainer/BGImg/CoinNumTxt"));
    }

    private static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }
}
