/*
 * Switches to a single named scene through Mgr.sceneMgr.ChangeScene, ignoring progress reports and
 * calling cb when the change completes, if cb is not null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneStatic
{
    public static void ChangeTo(string sceneName, System.Action cb)
    {
        SceneData Scenedata = new SceneData();
        Scenedata.sceneNames = new List<string> { sceneName };
        Mgr.sceneMgr.ChangeScene(Scenedata, (float p) => { }
        , () =>
        {
            if (cb != null)
            {
                cb();
            }
        }
        , 2.0f);
    }
}
