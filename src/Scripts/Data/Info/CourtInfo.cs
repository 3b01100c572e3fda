/// <summary>
/// Saved court state. It defaults to eleven -1 product levels and a staff officer id of -1; SetId
/// stores the id and copies InitCap into caps.
/// </summary>
public class CourtInfo : BaseSaveInfo {
    public int id;
    public int[] productLvs;
    public int staffOfficerId;
    public int caps;
    public override void InitDefault() {
        id = 0;
        productLvs = new int[]{-1,-1,-1, -1, -1, -1, -1, -1, -1, -1, -1};
        staffOfficerId = -1;
    }

    public void SetId(int i) {
        id = i;
        CourtData data = DicStatic.GetCourtById(id);
        caps = data.InitCap;
    }

}
