/*
 * Switches to one scene or a list of scenes, given as SceneData or names, with progress and finish
 * callbacks and a minimum duration in seconds. Also reports whether a load is underway.
 */
using System;
using System.Collections.Generic;

public interface ISceneManager : IMgr
{
    void ChangeScene(SceneData scene, System.Action<float> progressCb, System.Action finishCb, float minSec);
    void ChangeScene(string scene, System.Action<float> progressCb, System.Action finishCb, float minSec);
    void ChangeScene(List<string> scene, System.Action<float> progressCb, System.Action finishCb, float minSec);

    bool IsLoadingScene();
}
