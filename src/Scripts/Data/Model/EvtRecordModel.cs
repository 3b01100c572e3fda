/// <summary>
/// Holds a reference to the saved event record info so it can be shared.
/// </summary>
public class EvtRecordModel {
    public EvtRecordInfo info;
    public EvtRecordModel(EvtRecordInfo i) {
        info = i;
    }
}
