using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TablesGiveCityZeroWithItsRoomsAndEvents()
    {
        GameHarness.InitManagers();
        DicStatic.Init();
        var city = DicStatic.GetCityById(0);
        Assert.NotNull(DicStatic.GetCourtById(city.CourtId));
        Assert.NotNull(DicStatic.GetPrisonById(city.PrisonId));
        Assert.Equal(5, DicStatic.GetAllEvts().Count);
        var player = PlayerModel.GetPlayer(Mgr.saveMgr.Load<PlayerInfo>());
        Assert.Equal(2, player.cities[0].prison.prisonRooms.Count);
        Assert.Single(player.cities[0].prison.tortureRooms);
        Assert.NotNull(player.cities[0].prison.diningHall);
    }
}
