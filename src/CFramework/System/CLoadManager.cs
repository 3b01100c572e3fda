/*
 * Downloads URLs to files on disk and reads local files, running each load as a coroutine on
 * SupportBehavior.inst. Running loads are tracked in two dictionaries keyed by URL or path, so a
 * repeated key replaces the running load and Stop or Dispose can cancel it. Request polls the web
 * request each frame for progress, drops its dictionary entry when done, and then reports either
 * the error text or the finished request. The list overloads run single loads one after another
 * through Next, scale each item's progress into an overall fraction and collect results in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace CFramework
{
    public class LoadManager : ILoadManager
    {
        private Dictionary<string, Coroutine> webLoads = new Dictionary<string, Coroutine>();
        private Dictionary<string, Coroutine> localLoads = new Dictionary<string, Coroutine>();

        public void Init()
        {
        }

        public bool IsInited() => true;

        public bool CanSkip() => true;

        public void Dispose()
        {
            // The keys are copied into a new list first, because Stop removes entries and the
            // dictionary cannot change while it is being enumerated.
            StopLoadFromWeb(new List<string>(webLoads.Keys));
            StopLoadFromLocal(new List<string>(localLoads.Keys));
        }

        public void LoadFromWeb(string url, string savePath, Action<float> progressCb, Action<string> cb, Action<string> errCb)
        {
            // Only one download per URL runs at a time: a new call cancels the earlier coroutine,
            // whose callbacks then never fire.
            StopLoadFromWeb(url);
            webLoads[url] = SupportBehavior.inst.StartCoroutine(Request(webLoads, url, UnityWebRequest.Get(url), progressCb, (req) =>
            {
                PathUtils.CheckPath(savePath);
                File.WriteAllBytes(savePath, req.downloadHandler.data);
                req.Dispose();
                cb?.Invoke(savePath);
            }, errCb));
        }

        public void LoadFromWeb(List<string> url, List<string> savePath, Action<float> progressCb, Action<List<string>> cb, Action<string> errCb)
        {
            var paths = new List<string>();
            // Progress is scaled across the whole list: with 4 URLs, item 2 at half done reports
            // (2 + 0.5) / 4 = 0.625. If an item fails, only errCb runs and next is never called,
            // so later items never start and cb is never invoked.
            Next(url.Count, (i, next) => LoadFromWeb(url[i], savePath[i], (p) => progressCb?.Invoke((i + p) / url.Count), (path) =>
            {
                paths.Add(path);
                next();
            }, errCb), () => cb?.Invoke(paths));
        }

        public void StopLoadFromWeb(string url)
        {
            Stop(webLoads, url);
        }

        public void StopLoadFromWeb(List<string> url)
        {
            for (int i = 0; i < url.Count; i++)
            {
                StopLoadFromWeb(url[i]);
            }
        }

        public void LoadFromLocal(string path, eAssetType type, Action<float> progressCb, Action<object> cb, Action<string> errCb)
        {
            StopLoadFromLocal(path);
            var url = path.Contains("://") ? path : "file://" + path;
            // On success the callback receives the finished UnityWebRequest itself, boxed as
            // object. This code does not dispose it afterwards, so the receiver owns it.
            localLoads[path] = SupportBehavior.inst.StartCoroutine(Request(localLoads, path, UnityWebRequest.Get(url), progressCb, (req) => cb?.Invoke(req), errCb));
        }

        public void LoadFromLocal(List<string> paths, List<eAssetType> types, Action<float> progressCb, Action<List<object>> cb, Action<string> errCb)
        {
            var objs = new List<object>();
            Next(paths.Count, (i, next) => LoadFromLocal(paths[i], types[i], (p) => progressCb?.Invoke((i + p) / paths.Count), (obj) =>
            {
                objs.Add(obj);
                next();
            }, errCb), () => cb?.Invoke(objs));
        }

        public void StopLoadFromLocal(string url)
        {
            Stop(localLoads, url);
        }

        public void StopLoadFromLocal(List<string> url)
        {
            for (int i = 0; i < url.Count; i++)
            {
                StopLoadFromLocal(url[i]);
            }
        }

        /// <summary>
        /// Each load gets a continuation that starts index i + 1, so the loads run strictly in
        /// sequence, and finish runs only after every index has called its continuation. A count of
        /// 0 calls finish at once, so the list callbacks receive an empty list.
        /// </summary>
        private void Next(int count, Action<int, Action> load, Action finish, int i = 0)
        {
            if (i >= count)
            {
                finish();
                return;
            }
            load(i, () => Next(count, load, finish, i + 1));
        }

        private void Stop(Dictionary<string, Coroutine> loads, string key)
        {
            if (loads.TryGetValue(key, out var co))
            {
                loads.Remove(key);
                // The StopCoroutine call is skipped when SupportBehavior.inst is unset or already
                // destroyed, since Unity's null comparison is true in both cases.
                if (co != null && SupportBehavior.inst != null)
                {
                    SupportBehavior.inst.StopCoroutine(co);
                }
            }
        }

        private IEnumerator Request(Dictionary<string, Coroutine> loads, string key, UnityWebRequest req, Action<float> progressCb, Action<UnityWebRequest> cb, Action<string> errCb)
        {
            var op = req.SendWebRequest();
            while (!op.isDone)
            {
                progressCb?.Invoke(req.downloadProgress);
                yield return null;
            }

            // The entry is removed before any callback runs, so a callback can start a new load
            // under the same key and that new entry will not be wiped out here.
            loads.Remove(key);
            if (!string.IsNullOrEmpty(req.error))
            {
                errCb?.Invoke(req.error);
                // On error the request is disposed here. On success it passes to cb without being
                // disposed.
                req.Dispose();
                yield break;
            }

            progressCb?.Invoke(1f);
            cb(req);
        }
    }
}
