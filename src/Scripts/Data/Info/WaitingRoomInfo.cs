/// <summary>
/// Saved waiting room seats. InitDefault gives twelve entries, the first 0 and the rest -1; SetId
/// always replaces them with a copy of InitSeat.
/// </summary>
public class WaitingRoomInfo : BaseSaveInfo {
    public int id;
    public int[] chairs;

    public override void InitDefault() {
        chairs = new int[] { 0, -1, -1, -1, -1,-1,-1,-1,-1, -1, -1, -1 };

    }

    public void SetId(int i) {
        id = i;
        WaitingRoomData data = DicStatic.GetWaitingRoomById(id);
        chairs = new int[data.InitSeat.Length];
        System.Array.Copy(data.InitSeat, chairs, data.InitSeat.Length);
    }
}
