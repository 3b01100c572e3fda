/*
 * Boot script. It caps the frame rate at 120 and, once Mgr has finished its setup, loads the
 * static tables, starts the SDK and switches to the City1 scene. When that scene is loaded, the
 * CityCom found there gets the player's first city as its model.
 */
using UnityEngine;

public class S0 : MonoBehaviour
{
    public OhayooSDK sdk;

    void Start()
    {
        Application.targetFrameRate = 120;
        Mgr.inst.Init(() =>
        {
            // Static data is loaded before the scene change, so the callback below can read
            // DataStatic.player.
            DicStatic.Init();
            DataStatic.Init();
            sdk.Init();
            Mgr.sceneMgr.ChangeScene("City1", po => { }, () =>
             {
                 // Needs a CityCom in the loaded scene and at least one city in the player data.
                 FindObjectOfType<CityCom>().SetModel(DataStatic.player.cities[0]);
             }, 0f);
        });
    }
}
