/// <summary>
/// Pairs the saved court info with the CourtData found by its id.
/// </summary>
public class CourtModel {
    public CourtInfo info;
    CourtData data;

    public CourtModel(CourtInfo i) {
        info = i;
        data = DicStatic.GetCourtById(info.id);
    }
}
