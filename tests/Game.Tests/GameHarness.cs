/*
 * Shared test setup. Every test runs against one save folder per process, Reset clears static
 * engine and game state between tests, and the Start helpers load a scene or init the managers,
 * then pump EngineLoop until ready. Test parallelization is disabled because all of this state is
 * static.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class GameHarness
{
    public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "idletownhall-tests-" + Environment.ProcessId);

    /// <summary>
    /// Runs when the assembly loads, before any test, so the persistent data path already points at
    /// SaveDir.
    /// </summary>
    [ModuleInitializer]
    internal static void SetSaveDir()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveDir);
    }

    public static void Reset(bool keepSave = false)
    {
        // keepSave lets a test restart a scene on the save an earlier start wrote.
        if (!keepSave)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
        EngineLoop.Reset();
        Mgr.uiMgr = null;
        ((IDictionary)typeof(EvtDispatcher).GetField("m_listeners", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        typeof(SupportBehavior).GetField("appDestroyed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        SynchronizationContext.SetSynchronizationContext(EngineLoop.Context);
    }

    public static void Start(string scene, bool keepSave = false)
    {
        Reset(keepSave);
        Player.RegisterScenes();
        SceneManager.LoadScene(scene);
    }

    public static CityCom StartCity(bool keepSave = false)
    {
        Start("S0", keepSave);
        Assert.True(EngineLoop.RunUntil(() => Mgr.uiMgr?.Get<TopPanel>() != null, 10f), "City1 did not open");
        return UnityEngine.Object.FindObjectOfType<CityCom>();
    }

    public static void InitManagers()
    {
        Reset();
        bool ready = false;
        Mgr.inst.Init(() => ready = true);
        Assert.True(EngineLoop.RunUntil(() => ready, 10f), "managers not ready");
    }
}
