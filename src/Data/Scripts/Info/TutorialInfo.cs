/// <summary>
/// Tutorial save data holding one completion flag, false by default.
/// </summary>
public class TutorialInfo : BaseSaveInfo
{
	public bool hasFinishNewTutorial;

	public override void InitDefault()
	{
		hasFinishNewTutorial = false;
	}
}
