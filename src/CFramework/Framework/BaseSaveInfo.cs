/// <summary>
/// Base for saved data types; SaveManager calls InitDefault on a new instance before its first
/// save.
/// </summary>
public abstract class BaseSaveInfo
{
    public abstract void InitDefault();
}
