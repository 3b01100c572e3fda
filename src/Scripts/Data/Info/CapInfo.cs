/// <summary>
/// Saved cap data: an id and a level that defaults to 0.
/// </summary>
public class CapInfo : BaseSaveInfo{
    public int id;
    public int lv;

    public override void InitDefault() {
        lv = 0;
    }
}
