/// <summary>
/// Record keys for the record system; None is the only member.
/// </summary>
public enum eRecord
{
    None,
    //防止意外添加记录，空的保留在这
}
