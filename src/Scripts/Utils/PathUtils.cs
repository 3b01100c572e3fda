/*
 * Builds asset paths as type/name under a relative, persistentDataPath or WEB_SERVER root, and
 * also splits out file names and creates parent directories.
 */
using System.IO;
using UnityEngine;


public class PathUtils
{

	public  const string WEB_SERVER = "127.0.0.1";
	public static string GetResourceResourcePath(eAssetType type, string name)
	{
		// Only the text after the last dot is removed: "a.b.png" becomes "a.b".
		if (name.IndexOf('.') >= 0)
		{
			name = name.Substring(0, name.LastIndexOf('.'));
		}
		
		return type.ToString() + "/" + name;
	}

	public static string GetResourceLocalPath(eAssetType type, string name)
	{
		return GetResourceLocalPath(type.ToString() + "/" + name).Trim();
	}

	public static string GetResourceLocalPath(string name)
	{
		return (Application.persistentDataPath + "/" + name).Trim();
	}

	//RC地址(Web地址)
	public static string GetResourceWebPath(eAssetType type, string name)
	{
		return GetResourceWebPath(type.ToString() + "/" + name).Trim();
	}

	public static string GetResourceWebPath(string name)
	{
		return (WEB_SERVER + "/" + name).Trim();
	}

    public static string GetFileName(string path)
    {
        var names = path.Split('/');
        // Returns the text after the last '/', the whole string when there is none, and "" for a
        // trailing slash.
        return names[names.Length - 1];
    }
    /// <summary>
    /// 检测路径, 如果不存在则创建
    /// </summary>
    public static void CheckPath(string path)
    {
        // The argument is treated as a file path: only its parent directory is checked and
        // created.
        var dir = Path.GetDirectoryName(path);
        if (!IOHelper.IsDirectoryExists(dir))
        {
            IOHelper.CreateDirectory(dir);
        }
    }
}
