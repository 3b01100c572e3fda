/*
 * Loads scenes from a coroutine on SupportBehavior while reporting a single progress value. Given
 * SceneData, it first preloads the listed prefabs, audio and UI through the cache manager, then
 * loads the scene names in order. The first scene replaces what is open, and the rest are added on
 * top. The preload and each scene get an equal share of the progress. minSec caps progress at
 * elapsed/minSec and delays the finish until that much unscaled time has passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CFramework
{
    public class SceneManager : ISceneManager
    {
        private ICacheManager cacheMgr;
        private bool isLoading;

        public SceneManager(ICacheManager _cacheMgr)
        {
            cacheMgr = _cacheMgr;
        }

        public void Init()
        {
        }

        public bool IsInited() => true;

        public bool CanSkip() => true;

        public void Dispose()
        {
        }

        public void ChangeScene(SceneData scene, Action<float> progressCb, Action finishCb, float minSec)
        {
            var res = new Dictionary<eAssetType, List<string>>
            {
                { eAssetType.Prefab, scene.requirePrefabs },
                { eAssetType.Audio, scene.requireAudios },
                { eAssetType.UI, scene.requireUIs }
            };
            SupportBehavior.inst.StartCoroutine(Load(scene.sceneNames, res, progressCb, finishCb, minSec));
        }

        public void ChangeScene(string scene, Action<float> progressCb, Action finishCb, float minSec)
        {
            ChangeScene(new List<string> { scene }, progressCb, finishCb, minSec);
        }

        public void ChangeScene(List<string> scene, Action<float> progressCb, Action finishCb, float minSec)
        {
            SupportBehavior.inst.StartCoroutine(Load(scene, null, progressCb, finishCb, minSec));
        }

        public bool IsLoadingScene() => isLoading;

        private IEnumerator Load(List<string> scenes, Dictionary<eAssetType, List<string>> res, Action<float> progressCb, Action finishCb, float minSec)
        {
            isLoading = true;
            float elapsed = 0;
            // With 2 scenes plus a preload, steps is 3: the preload covers 0 to 1/3 and each scene
            // covers the next third.
            int steps = scenes.Count + (res != null ? 1 : 0);
            int done = 0;
            if (res != null)
            {
                cacheMgr.PreLoadAssetBundle(res);
                while (cacheMgr.IsLoadingAsset())
                {
                    Report(progressCb, (done + cacheMgr.GetLoadingProgress()) / steps, elapsed, minSec);
                    yield return null;
                    // Uses unscaled time, so a paused timeScale does not stretch the minimum
                    // duration.
                    elapsed += Time.unscaledDeltaTime;
                }
                done++;
            }

            for (int i = 0; i < scenes.Count; i++)
            {
                // Scenes load one after another; Single mode unloads the open scenes, and the rest
                // load Additive.
                var op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scenes[i], i == 0 ? LoadSceneMode.Single : LoadSceneMode.Additive);
                while (!op.isDone)
                {
                    // Unity's async progress stops at 0.9 until activation, so dividing by 0.9
                    // maps it to 0–1; for example, 0.45 becomes half of this scene's share.
                    Report(progressCb, (done + Mathf.Clamp01(op.progress / 0.9f)) / steps, elapsed, minSec);
                    yield return null;
                    elapsed += Time.unscaledDeltaTime;
                }
                done++;
            }

            // Waits out the rest of minSec, reporting the capped value so the bar keeps moving
            // toward 1.
            while (elapsed < minSec)
            {
                Report(progressCb, 1f, elapsed, minSec);
                yield return null;
                elapsed += Time.unscaledDeltaTime;
            }

            // Progress 1 is sent uncapped before isLoading clears and finishCb runs.
            progressCb?.Invoke(1f);
            isLoading = false;
            finishCb?.Invoke();
        }

        private void Report(Action<float> progressCb, float progress, float elapsed, float minSec)
        {
            // Caps progress at the time share: with minSec 2 and 0.5 seconds elapsed, a real
            // progress of 0.9 shows as 0.25. A minSec of 0 or less turns the cap off.
            progressCb?.Invoke(minSec > 0 ? Mathf.Min(progress, elapsed / minSec) : progress);
        }
    }
}
