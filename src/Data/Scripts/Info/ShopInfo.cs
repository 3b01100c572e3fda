/// <summary>
/// Shop save data holding the no-ads purchase flag, false by default.
/// </summary>
public class ShopInfo : BaseSaveInfo
{
	public bool hasNoAds;

	public override void InitDefault()
	{
		hasNoAds = false;
	}
}
