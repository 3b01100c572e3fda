/*
 * Saves objects in PlayerPrefs as LitJson JSON that is Rijndael-encrypted and Base64-encoded, and
 * loads them back by undoing those steps in reverse order. SetData serializes, encrypts, then
 * writes the string under the given key. GetData reads that string, decrypts it and deserializes
 * it to T. Both directions pass the same key literal and set the same mode and padding, so a value
 * written by SetData can only be read back if these settings match. GetData does not check
 * IsExists first, so a missing key reaches the decrypt step with PlayerPrefs' default value.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;

public static class PlayerPrefsHelper
{
    public static bool IsExists(string fileName)
    {
        return PlayerPrefs.HasKey(fileName);
    }
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll(); 
    }
    // 存储
    public static void SetData(string fileName, object pObject)
    {
        string str = "";
        str = SerializeObject(pObject);
        str = RijndaelEncrypt(str, "REPLACE_WITH_32_BYTE_SECRET_KEY!");
        PlayerPrefs.DeleteKey(fileName);
        PlayerPrefs.SetString(fileName, str);
    }
 
    //读取
    public static T GetData<T>(string fileName)
    {
        T data = DeserializeObject<T>(RijndaelDecrypt(PlayerPrefs.GetString(fileName), "REPLACE_WITH_32_BYTE_SECRET_KEY!"));
        return data;
    }
 
    //加密
    private static string RijndaelEncrypt(string pString, string pKey)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(pKey);
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(pString);
 
        RijndaelManaged rDel = new RijndaelManaged();
        // The key bytes must be 16, 24 or 32 long for Rijndael, otherwise assigning Key throws.
        rDel.Key = keyArray;
        // ECB uses no IV, so encryption and decryption need no IV shared between them.
        rDel.Mode = CipherMode.ECB;
        // PKCS7 pads to the 16-byte block: 20 bytes of JSON become 32 bytes of ciphertext, which
        // Base64 turns into 44 characters.
        rDel.Padding = PaddingMode.PKCS7;
 
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
 
        return Convert.ToBase64String(resultArray, 0, resultArray.Length); 
    }
 
    //解密
    private static string RijndaelDecrypt(string pString, string pKey)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(pKey);
        // Input must be the Base64 text written by RijndaelEncrypt, or FromBase64String throws.
        byte[] toEncryptArray = Convert.FromBase64String(pString);
 
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
 
        return UTF8Encoding.UTF8.GetString(resultArray); 
    }
 
    //序列化
    private static string SerializeObject(object pObject)
    {
        return JsonMapper.ToJson(pObject);
    }
 
    //反序列化
    private static T DeserializeObject<T>(string pString)
    {
        return JsonMapper.ToObject<T>(pString);
    }
 
    private static JsonData DeserializeObject(string pString)
    {
        return JsonMapper.ToObject(pString);
    }
}
