/*
 * Maps each known save-data type to its own .sav file under Application.persistentDataPath, using
 * a chain of exact type checks. GetPath is virtual, so subclasses can supply other paths.
 */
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
        else if (typeof(T) == typeof(RedPointInfo))
        {
            return Application.persistentDataPath + "/redpoint.sav";
        }
        else if (typeof(T) == typeof(ShopInfo))
        {
            return Application.persistentDataPath + "/shop.sav";
        }
        else if (typeof(T) == typeof(TutorialInfo))
        {
            return Application.persistentDataPath + "/tutorial.sav";
        }

        else
        {
            // Any type without a branch above, including subclasses of the listed types, ends here
            // with an exception.
            throw new System.Exception("No path for this type:" + typeof(T));
        }
	}
}
