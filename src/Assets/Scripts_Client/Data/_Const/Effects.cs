/// <summary>
/// Holds the shared string key used for the smoke effect.
/// </summary>
public class Effects{
    public const string SMOKE_EFF="smokeeff";
}
