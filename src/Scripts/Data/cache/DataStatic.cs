/// <summary>
/// Static holder for the player model; Init builds it from the PlayerInfo save, which the save
/// manager creates with defaults on the first load.
/// </summary>
public class DataStatic
{
    public static PlayerModel player;

    public static void Init()
    {
        player = PlayerModel.GetPlayer(Mgr.saveMgr.Load<PlayerInfo>());
    }
}
