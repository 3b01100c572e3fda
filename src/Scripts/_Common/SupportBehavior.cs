/*
 * Runs caller-supplied per-frame callbacks and delayed one-shot callbacks from one persistent
 * GameObject, which the inst getter creates on demand. Update, FixedUpdate and LateUpdate each run
 * their own callback list. Pending SupportTasks are counted down in Update when unscaled and in
 * FixedUpdate when scaled, then removed and invoked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pending delayed callback; m_duration holds the time remaining and is decremented in place
/// until it reaches zero.
/// </summary>
public class SupportTask
{
    public SupportTask(Action cb, float f, bool unTimeScale)
    {
        m_cb = cb;
        m_duration = f;
        m_unTimeScale = unTimeScale;
    }
    public Action m_cb;
    public float m_duration;
    public bool m_unTimeScale;
}

/// <summary>
/// 提供一些一般的流程控制，例如延迟执行
/// </summary>
public class SupportBehavior : MonoBehaviour
{
    private static SupportBehavior m_inst;

    //外部提供的任意执行内容
    public List<Action> m_onUpdate = new List<Action>();
    public List<Action> m_onFixedUpdate = new List<Action>();
    public List<Action> m_onLateUpdate = new List<Action>();

    public List<SupportTask> m_cbs = new List<SupportTask>();


    public static SupportBehavior inst
    {
        get
        {
            // Once OnApplicationQuit has run, callers get null instead of a new GameObject created
            // during shutdown.
            if (appDestroyed)
            {
                return null;
            }

            if (m_inst == null)
            {
                var _g = new GameObject("SupBehavior");
                m_inst = _g.AddComponent<SupportBehavior>();
                GameObject.DontDestroyOnLoad(_g);
            }
            
            return m_inst;
        }
    }

    private void Awake()
    {
        // An instance placed in a scene also becomes the singleton, so the getter does not create
        // a second one.
        m_inst = this;
    }

    //一些队列的Reflesh机制
    List<Action> m_tmpList = new List<Action>(); 

    void RefreshUpdateList(List<Action> callbacks)
    {
        if (callbacks.Count > 0)
        {
            // Walks backward and rechecks the count so that callbacks which remove list entries
            // while running do not cause an out-of-range index.
            for (int i = callbacks.Count - 1; i > -1; i--)
            {
                if (callbacks.Count == 0)
                {
                    return;
                }
                if (i >= callbacks.Count)
                    continue;
                callbacks[i]();
            }
        }
    }

    void HandleCbIfUntimescale(bool isUnTimescale)
    {
        if (m_cbs.Count > 0)
        {
            for (int i = m_cbs.Count - 1; i > -1; i--)
            {
                if (i >= m_cbs.Count)
                    continue;

                var obj = m_cbs[i];
                if (obj.m_unTimeScale == isUnTimescale)
                {
                    // Scaled tasks run in FixedUpdate, where Time.deltaTime gives the fixed step;
                    // a 0.5 s task at a 0.02 step fires after about 25 steps.
                    if (obj.m_unTimeScale == true)
                        obj.m_duration -= Time.unscaledDeltaTime;
                    else
                        obj.m_duration -= Time.deltaTime;                    
                    if (obj.m_duration <= 0)
                    {
                        if (m_cbs.Contains(obj))
                            m_cbs.Remove(obj);
                        // Also drops any other pending task with an equal delegate, so the same
                        // callback queued twice fires only once.
                        RemoveCb(obj.m_cb);
                        obj.m_cb();
                    }
                }
            }
        }
    }

    void Update()
    {
        RefreshUpdateList(m_onUpdate);
        HandleCbIfUntimescale(true);
    }

    void FixedUpdate()
    {
        RefreshUpdateList(m_onFixedUpdate);
        HandleCbIfUntimescale(false);
    }

    void LateUpdate()
    {
        RefreshUpdateList(m_onLateUpdate);
    }


    //其他工具类
    public void AddCbAfter(float s, Action cb, bool unscaleTime = false)
    {
        m_cbs.Add(new SupportTask(cb, s, unscaleTime));
    }

    public void RemoveCb(Action cb)
    {
        for (int i = m_cbs.Count - 1; i > -1; i--)
        {
            if (m_cbs[i].m_cb == cb)
            {
                m_cbs.RemoveAt(i);
            }
        }
    }

    void OnDestroy()
    {
    }

    static bool appDestroyed;

    private void OnApplicationQuit()
    {
        appDestroyed = true;
    }
}    
