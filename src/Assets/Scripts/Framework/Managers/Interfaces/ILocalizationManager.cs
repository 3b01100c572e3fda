/*
 * Looks up localized strings by key and supplies the UI font.
 */
using UnityEngine;
using UnityEngine.Networking;

public interface ILocalizationManager : IMgr
{
    string GetStr(string k);
    Font GetFont();
}
