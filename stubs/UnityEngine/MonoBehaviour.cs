// Stand-in for Unity's UnityEngine.Behaviour, MonoBehaviour (messages, coroutines) and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_running;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    RefreshRunning();
                }
            }
        }

        public bool isActiveAndEnabled => m_running;

        internal void RefreshRunning()
        {
            bool run = m_enabled && m_awoken && !m_dying && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy;
            if (run == m_running)
            {
                return;
            }
            m_running = run;
            if (run)
            {
                EngineEnable();
            }
            else
            {
                EngineDisable();
            }
        }

        internal virtual void EngineEnable()
        {
        }

        internal virtual void EngineDisable()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal enum Msg
        {
            Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit, Count
        }

        private static readonly Dictionary<Type, MethodInfo[]> s_messages = new Dictionary<Type, MethodInfo[]>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal bool m_started;
        internal bool m_startQueued;

        internal static MethodInfo[] Messages(Type type)
        {
            if (!s_messages.TryGetValue(type, out MethodInfo[] table))
            {
                table = new MethodInfo[(int)Msg.Count];
                for (int i = 0; i < table.Length; i++)
                {
                    table[i] = Array.Find(Methods(type, ((Msg)i).ToString()), m => m.GetParameters().Length == 0);
                }
                s_messages[type] = table;
            }
            return table;
        }

        private static MethodInfo[] Methods(Type type, string name)
        {
            if (!s_methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1
                            && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                s_methods[(type, name)] = found;
            }
            return found;
        }

        internal bool Has(Msg msg) => Messages(GetType())[(int)msg] != null;

        internal object Call(Msg msg)
        {
            MethodInfo m = Messages(GetType())[(int)msg];
            return m == null ? null : Run(m, null);
        }

        private object Run(MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, this);
                return null;
            }
        }

        internal static bool InvokeMessage(MonoBehaviour mb, string methodName, object value)
        {
            MethodInfo[] methods = Methods(mb.GetType(), methodName);
            MethodInfo withArg = Array.Find(methods, m => m.GetParameters().Length == 1
                && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            MethodInfo noArg = Array.Find(methods, m => m.GetParameters().Length == 0);
            MethodInfo target = value != null ? withArg ?? noArg : noArg ?? withArg;
            if (target == null)
            {
                return false;
            }
            object result = mb.Run(target, target.GetParameters().Length == 1 ? new[] { value } : null);
            if (result is IEnumerator routine && mb.gameObject.activeInHierarchy)
            {
                mb.StartCoroutine(routine);
            }
            return true;
        }

        internal override void EngineAwake() => Call(Msg.Awake);

        internal override void EngineEnable()
        {
            Call(Msg.OnEnable);
            if (!m_started && !m_startQueued && !m_dying)
            {
                m_startQueued = true;
                EngineLoop.QueueStart(this);
            }
        }

        internal override void EngineDisable() => Call(Msg.OnDisable);

        internal override void EngineDestroy() => Call(Msg.OnDestroy);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_gameObject == null || !m_gameObject.activeInHierarchy || m_dying || m_destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            m_coroutines.Add(c);
            EngineLoop.AddCoroutine(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_coroutines.ToArray())
            {
                if (c.m_methodName == methodName)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_coroutines.ToArray())
            {
                c.Stop();
            }
        }

    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame, EndOfFrame, Condition
        }

        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal string m_methodName;
        internal bool m_done;
        internal Wait m_wait;
        internal int m_resumeFrame;
        internal Func<bool> m_ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
            m_stack.Push(routine);
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (m_done || endOfFrame != (m_wait == Wait.EndOfFrame))
            {
                return false;
            }
            switch (m_wait)
            {
                case Wait.Condition:
                    return m_ready();
                case Wait.EndOfFrame:
                    return true;
                default:
                    return Time.frameCount >= m_resumeFrame;
            }
        }

        internal void Advance()
        {
            while (m_stack.Count > 0 && !m_done)
            {
                IEnumerator top = m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_owner);
                    Stop();
                    return;
                }
                if (m_done)
                {
                    return;
                }
                if (!moved)
                {
                    m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                m_resumeFrame = Time.frameCount + 1;
                switch (y)
                {
                    case IEnumerator nested:
                        m_stack.Push(nested);
                        continue;
                    case WaitForEndOfFrame _:
                        m_wait = Wait.EndOfFrame;
                        return;
                    case AsyncOperation op:
                        m_wait = Wait.Condition;
                        m_ready = () => op.isDone;
                        return;
                    case Coroutine co:
                        m_wait = Wait.Condition;
                        m_ready = () => co.m_done;
                        return;
                    default:
                        m_wait = Wait.Frame;
                        return;
                }
            }
            Stop();
        }

        internal void Stop()
        {
            m_done = true;
            m_owner.m_coroutines.Remove(this);
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Unity's AsyncOperation has a public completed event; this stub has none, and no member
        /// sets this field, so Complete invokes nothing.
        /// </summary>
        private Action<AsyncOperation> m_completed;
        internal bool m_isDone;
        internal float m_progress;

        public bool isDone => m_isDone;

        public float progress => m_progress;

        /// <summary>
        /// In Unity a false value holds a scene load back at 0.9 progress; nothing in this class
        /// reads the property.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;

        internal virtual bool Poll() => m_isDone;

        internal void Complete()
        {
            m_progress = 1f;
            m_isDone = true;
            Action<AsyncOperation> c = m_completed;
            m_completed = null;
            try
            {
                c?.Invoke(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
