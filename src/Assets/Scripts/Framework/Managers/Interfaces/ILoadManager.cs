/*
 * Contract for downloading web files to a save path and loading local assets. Each operation comes
 * as a single call or a list call with progress, result and error callbacks, and has a matching
 * stop call keyed by URL or path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public interface ILoadManager : IMgr
{
    void LoadFromWeb(string url, string savePath, System.Action<float> progressCb,System.Action<string> cb, System.Action<string> errCb);

    void LoadFromWeb(List<string> url, List<string> savePath, System.Action<float> progressCb, System.Action<List<string>> cb,
        System.Action<string> errCb);
    void StopLoadFromWeb(string url);

    void StopLoadFromWeb(List<string> url);
	
    /// <summary>
    /// The list overload pairs each path with the type at the same index and returns the results as
    /// one list.
    /// </summary>
    void LoadFromLocal(string path,eAssetType type, System.Action<float> progressCb, System.Action<object> cb, System.Action<string> errCb);
    void LoadFromLocal(List<string> paths, List<eAssetType> types, System.Action<float> progressCb, System.Action<List<object>> cb, System.Action<string> errCb);
    void StopLoadFromLocal(string url);

    void StopLoadFromLocal(List<string> url);

}
