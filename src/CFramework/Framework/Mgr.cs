/*
 * Central registry that builds every framework manager, exposes each through a static field, and
 * reports when startup is done. Init first disposes any managers from a previous run and builds
 * new ones, passing dependencies through their constructors. It then calls Init on each in list
 * order and polls every frame through SupportBehavior until each manager is either initialised or
 * allowed to be skipped. The callback passed to Init fires once, and polling stops after it.
 */
using System;
using System.Collections.Generic;
using CFramework;
using UnityEngine;

public class Mgr
{
    public const float WEB_HOLD_SEC = 3f;

    private static Mgr m_inst;
    public static Mgr inst => m_inst ?? (m_inst = new Mgr());

    public static ISaveManager saveMgr;
    public static IAssetManager assetMgr;
    public static ICacheManager cacheMgr;
    public static IUIManager uiMgr;
    public static ISceneManager sceneMgr;
    public static IEffectManager effectMgr;
    public static IProtoManager protoMgr;
    public static ILoadManager loadMgr;
    public static IUpdateManager updateMgr;
    public static IWebManager webMgr;

    private readonly List<IMgr> m_mgrs = new List<IMgr>();
    private Action m_initCb;

    public void Init(Action cb)
    {
        // Makes Init repeatable: the old managers, the pending callback and the frame hook are
        // dropped before new managers are built.
        DisposeAll();
        saveMgr = new SaveManager(new SaveFactory());
        assetMgr = new AssetManager();
        cacheMgr = new CacheManager(assetMgr);
        uiMgr = new UIManager(assetMgr, cacheMgr, eUIType.UGUI, eUIMatchType.Width);
        sceneMgr = new CFramework.SceneManager(cacheMgr);
        effectMgr = new EffectManager(assetMgr);
        protoMgr = new ProtoManager();
        loadMgr = new LoadManager();
        updateMgr = new UpdateManager(loadMgr);
        webMgr = new WebManager();
        // HoldOnTool appears only in this list, so it is initialised, polled and disposed with the
        // others but has no static field.
        m_mgrs.AddRange(new IMgr[]
        {
            saveMgr, assetMgr, cacheMgr, uiMgr, sceneMgr, effectMgr, protoMgr, loadMgr, updateMgr, webMgr,
            new HoldOnTool(WEB_HOLD_SEC, webMgr)
        });
        for (int i = 0; i < m_mgrs.Count; i++)
        {
            m_mgrs[i].Init();
        }

        m_initCb = cb;
        SupportBehavior.inst.m_onUpdate.Add(CheckInited);
    }

    private bool IsInited()
    {
        // An empty list means Init has not run, so the check fails.
        if (m_mgrs.Count == 0)
        {
            return false;
        }

        for (int i = 0; i < m_mgrs.Count; i++)
        {
            // A manager holds up readiness only if it cannot be skipped and is not yet
            // initialised.
            if (!m_mgrs[i].CanSkip() && !m_mgrs[i].IsInited())
            {
                return false;
            }
        }
        return true;
    }

    private void CheckInited()
    {
        if (!IsInited())
        {
            return;
        }

        SupportBehavior.inst.m_onUpdate.Remove(CheckInited);
        // The field is cleared before the callback is invoked, so if the callback calls Init
        // again, the new callback stored there is not wiped afterwards.
        var cb = m_initCb;
        m_initCb = null;
        cb?.Invoke();
    }

    private void DisposeAll()
    {
        // A pending callback means CheckInited may still be hooked into the update list, so it is
        // unhooked before the managers are disposed.
        if (m_initCb != null && SupportBehavior.inst != null)
        {
            SupportBehavior.inst.m_onUpdate.Remove(CheckInited);
        }

        m_initCb = null;
        for (int i = 0; i < m_mgrs.Count; i++)
        {
            m_mgrs[i].Dispose();
        }
        m_mgrs.Clear();
    }
}
