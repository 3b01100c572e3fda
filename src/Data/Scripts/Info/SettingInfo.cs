/// <summary>
/// Settings save data: vibration, sound and music toggles, all on by default.
/// </summary>
public class SettingInfo : BaseSaveInfo
{
	//震动
	public bool vibrate;
	//音效
	public bool sound;
	//背景音乐
	public bool bgm;

	public override void InitDefault()
	{
		vibrate = true;
		sound = true;
		bgm = true;
	}
}
