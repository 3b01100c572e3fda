/*
 * A string key-value store kept as a list so it can be saved like the other save data. Every
 * lookup scans the list in order and acts on the first match. SetKey updates an existing key or
 * appends a new one, so keys stay unique when added only through SetKey.
 */
using System.Collections.Generic;

public class RecordInfo : BaseSaveInfo
{
	public List<RecordData> datas = new List<RecordData>();

	public override void InitDefault()
	{
	}

	public bool HasKey(string key)
	{
		for (int i = 0;i < datas.Count;i ++)
        {
			// An entry with a null m_key throws here, so every key in the list must be non-null.
			if(datas[i].m_key.Equals(key))
            {
				return true;
            }
        }
		return false;
	}

	public string GetKey(string key)
    {
		for (int i = 0; i < datas.Count; i++)
		{
			if (datas[i].m_key.Equals(key))
			{
				return datas[i].m_value;
			}
		}
		// A missing key returns null, which HasKey can tell apart from a stored value.
		return null;
	}

	public void SetKey(string key, string value)
    {
		for (int i = 0; i < datas.Count; i++)
		{
			if (datas[i].m_key.Equals(key))
			{
				datas[i].m_value = value;
				return;
			}
		}
		datas.Add(new RecordData()
		{
			m_key = key,
			m_value = value
		});
	}

	public void DeleteKey(string key)
	{
		for (int i = 0; i < datas.Count; i++)
		{
			if (datas[i].m_key.Equals(key))
			{
				datas.RemoveAt(i);
				return;
			}
		}
	}
}
