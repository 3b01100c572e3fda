// Stand-in for Unity's player loop: frame stepping, Time, and the SynchronizationContext of the main thread.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_update = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_fixedUpdate = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_lateUpdate = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, double time)> s_destroys = new List<(Object, double)>();
        private static readonly List<AsyncOperation> s_operations = new List<AsyncOperation>();
        private static EngineSyncContext s_context = new EngineSyncContext();
        private static Thread s_thread;
        private static bool s_stepping;

        public static bool QuitRequested { get; internal set; }

        public static SynchronizationContext Context => s_context;

        public static void Step(float dt)
        {
            if (s_stepping)
            {
                throw new InvalidOperationException("EngineLoop.Step called from inside a frame.");
            }
            s_stepping = true;
            SynchronizationContext previous = SynchronizationContext.Current;
            bool keep = previous == null || previous is EngineSyncContext;
            SynchronizationContext.SetSynchronizationContext(s_context);
            s_thread = Thread.CurrentThread;
            try
            {
                Time.BeginFrame(dt);
                Input.BeginFrame();
                PollOperations();
                RunStarts();
                while (Time.BeginFixedStep())
                {
                    RunStarts();
                    CallAll(s_fixedUpdate, MonoBehaviour.Msg.FixedUpdate);
                }
                Time.EndFixedSteps();
                CallAll(s_update, MonoBehaviour.Msg.Update);
                RunCoroutines(false);
                s_context.Run();
                NavMeshAgent.UpdateAll(Time.deltaTime);
                CallAll(s_lateUpdate, MonoBehaviour.Msg.LateUpdate);
                RunCoroutines(true);
                RunDestroys();
                Compact();
                PlayerPrefs.SaveIfDirty();
            }
            finally
            {
                if (!keep)
                {
                    SynchronizationContext.SetSynchronizationContext(previous);
                }
                s_stepping = false;
            }
        }

        public static void RunFor(float seconds, float dt = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / dt));
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step(dt);
            }
        }

        public static void RunRealtime(float seconds, float dt = 0.02f)
        {
            var watch = Stopwatch.StartNew();
            int frames = Math.Max(1, (int)Math.Round(seconds / dt));
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Step(dt);
                int wait = (int)((i + 1) * dt * 1000 - watch.ElapsedMilliseconds);
                if (wait > 0)
                {
                    Thread.Sleep(wait);
                }
            }
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds, float dt = 0.02f)
        {
            int frames = Math.Max(1, (int)Math.Round(maxSeconds / dt));
            for (int i = 0; i < frames && !condition(); i++)
            {
                Step(dt);
            }
            return condition();
        }

        public static void Quit()
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                foreach (Component c in go.m_components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed && !go.m_destroyed && go.sceneData != null)
                    {
                        mb.Call(MonoBehaviour.Msg.OnApplicationQuit);
                    }
                }
            }
            DestroyAll();
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            DestroyAll();
            PlayerPrefs.Reload();
            s_pendingStart.Clear();
            s_update.Clear();
            s_fixedUpdate.Clear();
            s_lateUpdate.Clear();
            s_coroutines.Clear();
            s_destroys.Clear();
            s_operations.Clear();
            s_context = new EngineSyncContext();
            GameObject.s_all.Clear();
            NavMeshAgent.s_agents.Clear();
            Resources.ClearCache();
            SceneManager.ResetScenes();
            Time.ResetClock();
            Input.ResetState();
            Screen.ResetState();
            Application.ResetState();
            QuitRequested = false;
        }

        private static void DestroyAll()
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                if (go.m_transform.m_parent == null && go.sceneData != null)
                {
                    Object.DestroyNow(go);
                }
            }
        }

        internal static void QueueStart(MonoBehaviour mb) => s_pendingStart.Add(mb);

        internal static void AddCoroutine(Coroutine c)
        {
            s_coroutines.Add(c);
            c.Advance();
        }

        internal static void AddOperation(AsyncOperation op) => s_operations.Add(op);

        internal static void ScheduleDestroy(Object obj, float delay) => s_destroys.Add((obj, Time.s_time + Math.Max(0f, delay)));

        private static void RunStarts()
        {
            while (s_pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_pendingStart.ToArray();
                s_pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.m_destroyed || mb.m_started)
                    {
                        continue;
                    }
                    if (!mb.m_running)
                    {
                        mb.m_startQueued = false;
                        continue;
                    }
                    mb.m_started = true;
                    if (mb.Has(MonoBehaviour.Msg.Update))
                    {
                        s_update.Add(mb);
                    }
                    if (mb.Has(MonoBehaviour.Msg.FixedUpdate))
                    {
                        s_fixedUpdate.Add(mb);
                    }
                    if (mb.Has(MonoBehaviour.Msg.LateUpdate))
                    {
                        s_lateUpdate.Add(mb);
                    }
                    if (mb.Call(MonoBehaviour.Msg.Start) is IEnumerator routine && mb.m_running)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
        }

        private static void CallAll(List<MonoBehaviour> list, MonoBehaviour.Msg msg)
        {
            foreach (MonoBehaviour mb in list.ToArray())
            {
                if (mb.m_running && !mb.m_destroyed)
                {
                    mb.Call(msg);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (!c.m_done && c.IsReady(endOfFrame))
                {
                    c.Advance();
                }
            }
        }

        private static void PollOperations()
        {
            foreach (AsyncOperation op in s_operations.ToArray())
            {
                if (op.Poll())
                {
                    s_operations.Remove(op);
                }
            }
        }

        private static void RunDestroys()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                var due = s_destroys.FindAll(d => d.time <= Time.s_time + 1e-6);
                if (due.Count == 0)
                {
                    return;
                }
                s_destroys.RemoveAll(d => d.time <= Time.s_time + 1e-6);
                foreach ((Object obj, double _) in due)
                {
                    Object.DestroyNow(obj);
                }
            }
        }

        private static void Compact()
        {
            s_update.RemoveAll(mb => mb.m_destroyed);
            s_fixedUpdate.RemoveAll(mb => mb.m_destroyed);
            s_lateUpdate.RemoveAll(mb => mb.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done || c.m_owner.m_destroyed);
            GameObject.s_all.RemoveAll(go => go.m_destroyed);
        }

        private sealed class EngineSyncContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> m_queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => m_queue.Enqueue((d, state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == s_thread && s_stepping)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Post(s =>
                    {
                        try
                        {
                            d(s);
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, state);
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;

            public void Run()
            {
                int count = m_queue.Count;
                while (count-- > 0 && m_queue.TryDequeue(out var work))
                {
                    try
                    {
                        work.callback(work.state);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }

    public static class Time
    {
        internal static double s_time;
        internal static double s_unscaledTime;
        internal static double s_fixedTime;
        internal static double s_levelLoadTime;
        private static float s_deltaTime;
        private static float s_unscaledDeltaTime;
        private static bool s_inFixed;

        public static float time => (float)(s_inFixed ? s_fixedTime : s_time);

        public static float deltaTime => s_inFixed ? fixedDeltaTime : s_deltaTime;

        public static float unscaledTime => (float)s_unscaledTime;

        public static float unscaledDeltaTime => s_inFixed ? fixedDeltaTime : s_unscaledDeltaTime;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            s_unscaledDeltaTime = dt;
            s_unscaledTime += dt;
            s_deltaTime = dt * timeScale;
            s_time += s_deltaTime;
        }

        /// <summary>
        /// Fixed steps catch up with scaled time without limit; Unity caps each frame's catch-up
        /// through Time.maximumDeltaTime, which this stub lacks.
        /// </summary>
        internal static bool BeginFixedStep()
        {
            if (fixedDeltaTime <= 0f || s_fixedTime + fixedDeltaTime > s_time + 1e-6)
            {
                return false;
            }
            s_fixedTime += fixedDeltaTime;
            s_inFixed = true;
            return true;
        }

        internal static void EndFixedSteps() => s_inFixed = false;

        internal static void ResetClock()
        {
            s_time = s_unscaledTime = s_fixedTime = s_levelLoadTime = 0;
            s_deltaTime = s_unscaledDeltaTime = 0f;
            s_inFixed = false;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
