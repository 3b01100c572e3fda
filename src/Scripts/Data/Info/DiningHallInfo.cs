/// <summary>
/// Saved dining hall state. SetId records the data index and clones InitObjs only while objLvs is
/// empty, so later upgrades leave the static array untouched.
/// </summary>
public class DiningHallInfo : BaseSaveInfo {
    public int dataIndex;
    public int[] objLvs;
    public bool isUnlocked;
    public override void InitDefault() {
        objLvs = new int[] { };
        isUnlocked = false;
    }

    public void SetId(int i) {

        dataIndex = i;
        DiningHallData data = DicStatic.GetDiningHallById(dataIndex);

        if (objLvs.Length == 0) {
            objLvs = (int[])data.InitObjs.Clone();
        }
    }
}
