/*
 * Preloads asset bundles grouped by asset type, serves and unloads cached resources by name, and
 * reports load progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface ICacheManager : IMgr
{
    void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> resources);

    UnityEngine.Object GetResource(string name);

    void UnLoadResource(string name);

    bool IsLoadingAsset();
    float GetLoadingProgress();
}
