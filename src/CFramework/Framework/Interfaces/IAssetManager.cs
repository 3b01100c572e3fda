/*
 * Loads assets by type and name either asynchronously from device storage, with typed callbacks
 * and progress, or synchronously from Resources. IsExsit tests whether an asset is present.
 * UIManager uses LoadFromResource for panel prefabs.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public interface IAssetManager : IMgr
{
    void LoadFromSD(eAssetType type, string name, System.Action<UnityWebRequest> callback, System.Action<float> progressCb);

    void LoadTextureFromSD(string name, Action<Texture2D> callback, System.Action<float> progressCb);
    void LoadAssetBundleFromSD(string name, Action<AssetBundle> callback, System.Action<float> progressCb);
    void LoadAudioFromSD(string name, Action<AudioClip> callback, System.Action<float> progressCb);
    void LoadTxtFromSD(string name, Action<string> callback, System.Action<float> progressCb);


    T LoadFromResource<T>(eAssetType type, string name) where T : UnityEngine.Object;


    bool IsExsit<T>(eAssetType type, string name) where T : UnityEngine.Object;
}
