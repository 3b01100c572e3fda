/// <summary>
/// Static cache of the player and setting save data. Init loads both through Mgr.saveMgr and must
/// run before any getter or setter, because the static fields start null. The Save… field setters
/// only assign to the cached objects; persisting goes through SavePlayerInfo or SaveSettingInfo,
/// which pass the object to the save manager. Loading again replaces the cached object, so field
/// changes made before that and not yet saved are dropped.
/// </summary>
public class SaveStatic {
    static PlayerInfo playerinfo;
    static SettingInfo settinginfo;

    public static void LoadPlayerInfo () {
        playerinfo = Mgr.saveMgr.Load<PlayerInfo> ();
    }

    public static void SavePlayerInfo() {
        Mgr.saveMgr.Save<PlayerInfo> (playerinfo);
    }

    public static void LoadSettingInfo () {
        settinginfo = Mgr.saveMgr.Load<SettingInfo> ();
    }

    public static void SaveSettingInfo () {
        Mgr.saveMgr.Save<SettingInfo> (settinginfo);
    }

    public static void Init () {
        LoadPlayerInfo ();
        LoadSettingInfo ();
    }

    public static int GetPlayerinfoCoin () {
        return playerinfo.coin;
    }

    public static void SavePlayerinfoCoin(int coin) {
        playerinfo.coin=coin;
    }
    
    public static string GetPlayerinfoCreateDataStr () {
        return playerinfo.createDataStr;
    }

    public static void SavePlayerinfoCreateDataStr(string createDataStr) {
        playerinfo.createDataStr=createDataStr;
    }
    
    public static int GetPlayerinfoGem () {
        return playerinfo.gem;
    }

    public static void SavePlayerinfoGem(int gem) {
        playerinfo.gem=gem;
    }
    
    public static int GetPlayerinfoKeyWord () {
        return playerinfo.keyWord;
    }

    public static void SavePlayerinfoKeyWord(int keyWord) {
        playerinfo.keyWord=keyWord;
    }
    
    public static bool GetSettinginfoVibrate () {
        return settinginfo.vibrate;
    }

    public static void SaveSettinginfoVibrate(bool vibrate) {
        settinginfo.vibrate=vibrate;
    }
    
    public static bool GetSettinginfoSound () {
        return settinginfo.sound;
    }

    public static void SaveSettinginfoSound(bool sound) {
        settinginfo.sound=sound;
    }
    
    public static bool GetSettinginfoBgm () {
        return settinginfo.bgm;
    }

    public static void SaveSettinginfoBgm(bool bgm) {
        settinginfo.bgm=bgm;
    }
    
}
