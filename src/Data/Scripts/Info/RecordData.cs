/// <summary>
/// Plain key and value string pair stored in RecordInfo's list.
/// </summary>
public class RecordData
{
	public string m_key;
	public string m_value;
}
