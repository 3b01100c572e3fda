using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using Object = UnityEngine.Object;

namespace CFramework
{
    public class AssetManager : IAssetManager
    {
        public void Init()
        {
        }

        public bool IsInited() => true;

        public bool CanSkip() => false;

        public void Dispose()
        {
        }

        public T LoadFromResource<T>(eAssetType type, string name) where T : Object
        {
            return Resources.Load<T>(PathUtils.GetResourceResourcePath(type, name));
        }

        /// <summary>
        /// This loads the asset in full just to test for it. A false result also comes when the
        /// asset exists but is not of type T, because Resources.Load&lt;T&gt; gives null for a type
        /// mismatch.
        /// </summary>
        public bool IsExsit<T>(eAssetType type, string name) where T : Object
        {
            return LoadFromResource<T>(type, name) != null;
        }

        public void LoadFromSD(eAssetType type, string name, Action<UnityWebRequest> callback, Action<float> progressCb)
        {
            var req = UnityWebRequest.Get("file://" + PathUtils.GetResourceLocalPath(type, name));
            SupportBehavior.inst.StartCoroutine(Load(req, callback, progressCb));
        }

        public void LoadTextureFromSD(string name, Action<Texture2D> callback, Action<float> progressCb)
        {
            LoadFromSD(eAssetType.Texture, name, (req) =>
            {
                Texture2D tex = null;
                if (string.IsNullOrEmpty(req.error))
                {
                    // The 2x2 size is only a placeholder, because LoadImage resizes the texture to
                    // the decoded image.
                    tex = new Texture2D(2, 2);
                    tex.LoadImage(req.downloadHandler.data);
                }
                callback(tex);
            }, progressCb);
        }

        public void LoadAssetBundleFromSD(string name, Action<AssetBundle> callback, Action<float> progressCb)
        {
            // This is a synchronous read, so progress jumps straight to 1 and the callback runs
            // inside this call. A file that cannot be loaded gives a null bundle.
            var bundle = AssetBundle.LoadFromFile(PathUtils.GetResourceLocalPath(eAssetType.AssetBundle, name));
            progressCb?.Invoke(1);
            callback(bundle);
        }

        public void LoadAudioFromSD(string name, Action<AudioClip> callback, Action<float> progressCb)
        {
            var req = UnityWebRequestMultimedia.GetAudioClip("file://" + PathUtils.GetResourceLocalPath(eAssetType.Audio, name), AudioType.UNKNOWN);
            SupportBehavior.inst.StartCoroutine(Load(req, (r) =>
            {
                callback(string.IsNullOrEmpty(r.error) ? DownloadHandlerAudioClip.GetContent(r) : null);
            }, progressCb));
        }

        public void LoadTxtFromSD(string name, Action<string> callback, Action<float> progressCb)
        {
            LoadFromSD(eAssetType.Text, name, (req) =>
            {
                callback(string.IsNullOrEmpty(req.error) ? req.downloadHandler.text : null);
            }, progressCb);
        }

        private IEnumerator Load(UnityWebRequest req, Action<UnityWebRequest> callback, Action<float> progressCb)
        {
            var op = req.SendWebRequest();
            while (!op.isDone)
            {
                progressCb?.Invoke(req.downloadProgress);
                yield return null;
            }
            progressCb?.Invoke(1);
            callback(req);
            // The request is disposed as soon as the callback returns, so a callback must take
            // what it needs from the request before returning and must not keep the request.
            req.Dispose();
        }
    }
}
