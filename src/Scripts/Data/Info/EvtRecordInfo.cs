/// <summary>
/// Saved event tally: the processed event ids plus right, wrong and clean counts, which all start
/// empty or at zero.
/// </summary>
public class EvtRecordInfo : BaseSaveInfo {
    public int[] processedIds;

    public int rightNum;
    public int wrongNum;
    public int cleanNum;

    public override void InitDefault() {

        processedIds = new int[] {};
        rightNum = 0;
        wrongNum = 0;
        cleanNum = 0;
    }
}
