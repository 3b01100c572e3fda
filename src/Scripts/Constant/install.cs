/// <summary>
/// Install reference: None is -1, so GP is 0 and AD is 1.
/// </summary>
public enum eInstallRef
{
	None=-1,GP,AD
}
