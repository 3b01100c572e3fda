using UnityEngine;
using LitJson;
public class SaveFactory
{
	public virtual string GetPath<T>()
	{
        if (typeof(T) == typeof(PlayerInfo))
        {
            return Application.persistentDataPath + "/playerinfo.sav";
        }
        else if (typeof(T) == typeof(SettingInfo))
        {
            return Application.persistentDataPath + "/setting.sav";
        }
        else if (typeof(T) == typeof(PlayerRecordInfo))
        {
            return Application.persistentDataPath + "/playerrecord.sav";
        }

        else
        {
            throw new System.Exception("No path for this type:" + typeof(T));
        }
	}
}
