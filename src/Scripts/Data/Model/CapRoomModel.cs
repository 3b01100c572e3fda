/// <summary>
/// Pairs a saved cap room info with the CapRoomData matching its id.
/// </summary>
public class CapRoomModel {
    CapRoomInfo info;
    CapRoomData data;

    public CapRoomModel(CapRoomInfo i) {
        info = i;
        data = DicStatic.GetCapRoomById(info.id);
    }
}
