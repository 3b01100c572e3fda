/*
 * Preloads batches of assets through the asset manager into a name-keyed dictionary, then lets
 * callers look them up, drop them and track progress. PreLoadAssetBundle flattens the request into
 * a queue and runs a coroutine on SupportBehavior that loads one asset per frame. Each attempt is
 * counted, whether the asset was found or not. Keys are lowercased on store, fetch and remove, so
 * lookups ignore case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CFramework
{
    public class CacheManager : ICacheManager
    {
        private IAssetManager assetMgr;
        private Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private int totalNum;
        private int loadedNum;

        public CacheManager(IAssetManager _assetMgr)
        {
            assetMgr = _assetMgr;
        }

        public void Init()
        {
        }

        public bool IsInited() => true;

        public bool CanSkip() => true;

        public void Dispose()
        {
            resources.Clear();
        }

        public void PreLoadAssetBundle(Dictionary<eAssetType, List<string>> res)
        {
            // The counters reset only when nothing is loading; a batch requested mid-load adds to
            // the running totals, so progress covers both batches.
            if (!IsLoadingAsset())
            {
                totalNum = 0;
                loadedNum = 0;
            }

            var queue = new List<KeyValuePair<eAssetType, string>>();
            foreach (var kv in res)
            {
                if (kv.Value == null)
                {
                    continue;
                }

                for (int i = 0; i < kv.Value.Count; i++)
                {
                    queue.Add(new KeyValuePair<eAssetType, string>(kv.Key, kv.Value[i]));
                }
            }

            // For example, with 3 of 4 assets done, a new batch of 4 gives 3 of 8, so progress
            // drops to 0.375.
            totalNum += queue.Count;
            if (queue.Count > 0)
            {
                SupportBehavior.inst.StartCoroutine(PreLoad(queue));
            }
        }

        private IEnumerator PreLoad(List<KeyValuePair<eAssetType, string>> queue)
        {
            for (int i = 0; i < queue.Count; i++)
            {
                var obj = assetMgr.LoadFromResource<Object>(queue[i].Key, queue[i].Value);
                if (obj != null)
                {
                    // A later asset with the same lowercased name replaces the earlier one.
                    resources[queue[i].Value.ToLower()] = obj;
                }
                else
                {
                    Debug.LogWarning("Resource not found: " + PathUtils.GetResourceResourcePath(queue[i].Key, queue[i].Value));
                }

                loadedNum++;
                // Loads one asset per frame; misses are counted too, so a missing asset cannot
                // leave IsLoadingAsset stuck at true.
                yield return null;
            }
        }

        public Object GetResource(string name)
        {
            return resources.TryGetValue(name.ToLower(), out var obj) ? obj : null;
        }

        public void UnLoadResource(string name)
        {
            resources.Remove(name.ToLower());
        }

        public bool IsLoadingAsset() => loadedNum < totalNum;

        /// <summary>
        /// With nothing requested, progress reads as complete, which also avoids dividing by zero.
        /// </summary>
        public float GetLoadingProgress() => totalNum == 0 ? 1f : (float)loadedNum / totalNum;
    }
}
