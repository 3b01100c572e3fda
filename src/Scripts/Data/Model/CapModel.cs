/// <summary>
/// Pairs a saved cap info with the CapData looked up by its id.
/// </summary>
public class CapModel {
    CapInfo info;
    CapData data;

    public CapModel(CapInfo i) {
        info = i;
        data = DicStatic.GetCapById(info.id);
    }
}
