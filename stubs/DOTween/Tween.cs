// Stand-in for DOTween (DG.Tweening), which no package registry serves: tweens, tweeners and eases.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart, Yoyo, Incremental
    }

    /// <summary>
    /// This stub has only Fast, whereas DOTween's RotateMode also has FastBeyond360, WorldAxisAdd
    /// and LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast
    }

    public abstract class Tween
    {
        public object id;
        public object target;
        public bool active = true;
        public bool isPlaying = true;
        public bool isComplete;
        public bool playedOnce;
        public float position;
        public int completedLoops;
        public float fullPosition;
        public float duration;
        public int loops = 1;
        public LoopType loopType = DOTween.defaultLoopType;
        public float delay;
        public float elapsedDelay;
        public bool delayComplete = true;
        public Ease easeType = DOTween.defaultEaseType;
        public float easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude;
        public float easePeriod;
        public bool autoKill = DOTween.defaultAutoKill;
        public bool isIndependentUpdate;
        public bool isRelative;
        public float timeScale = 1f;
        public TweenCallback onStart, onPlay, onPause, onRewind, onUpdate, onStepComplete, onComplete, onKill;
        protected bool startupDone;

        public float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        protected virtual void OnStartup()
        {
        }

        protected abstract void ApplyAt(float loopPosition, int increments);

        protected virtual void OnLoopEnded(int loopIndex)
        {
        }

        protected virtual void OnRewound()
        {
        }

        internal void Startup()
        {
            if (startupDone)
            {
                return;
            }
            startupDone = true;
            OnStartup();
        }

        internal void Goto(float full)
        {
            Startup();
            if (!playedOnce)
            {
                playedOnce = true;
                onStart?.Invoke();
                onPlay?.Invoke();
            }
            if (full < 0f)
            {
                full = 0f;
            }
            float total = FullDuration;
            bool complete = full >= total;
            int newLoops;
            float pos;
            if (complete)
            {
                full = total;
                newLoops = loops;
                pos = duration;
            }
            else if (duration <= 0f)
            {
                newLoops = 0;
                pos = 0f;
            }
            else
            {
                newLoops = (int)(full / duration);
                pos = full - newLoops * duration;
            }
            int steps = newLoops - completedLoops;
            int ended = complete ? newLoops - 1 : newLoops;
            for (int i = completedLoops; i < ended; i++)
            {
                OnLoopEnded(i);
            }
            completedLoops = newLoops;
            position = pos;
            fullPosition = full;
            if (!complete)
            {
                isComplete = false;
            }
            int loopIndex = complete ? Math.Max(loops - 1, 0) : newLoops;
            float p = loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? duration - pos : pos;
            ApplyAt(p, loopType == LoopType.Incremental ? loopIndex : 0);
            onUpdate?.Invoke();
            for (int i = 0; i < steps; i++)
            {
                onStepComplete?.Invoke();
            }
            if (complete && !isComplete)
            {
                isComplete = true;
                isPlaying = false;
                onComplete?.Invoke();
            }
        }

        internal void Rewind(bool includeDelay)
        {
            if (startupDone)
            {
                completedLoops = 0;
                position = 0f;
                fullPosition = 0f;
                isComplete = false;
                ApplyAt(0f, 0);
                OnRewound();
            }
            if (includeDelay)
            {
                elapsedDelay = 0f;
                delayComplete = delay <= 0f;
            }
        }

        internal void DoKill()
        {
            if (!active)
            {
                return;
            }
            active = false;
            isPlaying = false;
            onKill?.Invoke();
        }

        internal bool TargetDestroyed()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }
    }

    public abstract class Tweener : Tween
    {
        internal bool isFrom;
        internal bool isFromRelative;
    }

    public class TweenerCore<T> : Tweener
    {
        public T startValue;
        public T endValue;
        private readonly Core.DOGetter<T> m_getter;
        private readonly Core.DOSetter<T> m_setter;
        private readonly Func<T, T, float, T> m_lerp;
        private readonly Func<T, T, T> m_add;

        internal TweenerCore(Core.DOGetter<T> getter, Core.DOSetter<T> setter, T end, float dur, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            m_getter = getter;
            m_setter = setter;
            endValue = end;
            duration = dur;
            m_lerp = lerp;
            m_add = add;
        }

        protected override void OnStartup()
        {
            startValue = m_getter();
            if (isRelative && m_add != null && !isFrom)
            {
                endValue = m_add(startValue, endValue);
            }
            if (isFrom)
            {
                T from = isFromRelative && m_add != null ? m_add(startValue, endValue) : endValue;
                endValue = startValue;
                startValue = from;
            }
        }

        protected override void ApplyAt(float loopPosition, int increments)
        {
            float t = duration > 0f ? EaseManager.Evaluate(easeType, loopPosition, duration, easeOvershootOrAmplitude, easePeriod) : 1f;
            m_setter(m_lerp(startValue, endValue, increments + t));
        }
    }

    internal static class TweenManager
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent s_component;

        internal static void Add(Tween t)
        {
            if (s_component == null)
            {
                UnityEngine.GameObject go = new UnityEngine.GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_component = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Kill(Tween t, bool complete)
        {
            if (t == null || !t.active)
            {
                return;
            }
            if (complete && !t.isComplete)
            {
                Complete(t);
                if (!t.active)
                {
                    return;
                }
            }
            tweens.Remove(t);
            t.DoKill();
        }

        internal static void Complete(Tween t)
        {
            if (!t.active || t.isComplete)
            {
                return;
            }
            t.delayComplete = true;
            t.Goto(t.loops < 0 ? (t.completedLoops + 1) * t.duration - 0.0001f : t.FullDuration);
            if (t.isComplete && t.autoKill)
            {
                Kill(t, false);
            }
        }

        internal static void Update(float dt, float unscaledDt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !t.isPlaying)
                {
                    continue;
                }
                if (t.TargetDestroyed())
                {
                    Kill(t, false);
                    continue;
                }
                float d = (t.isIndependentUpdate ? unscaledDt : dt) * t.timeScale * DOTween.timeScale;
                if (!t.delayComplete)
                {
                    t.elapsedDelay += d;
                    if (t.elapsedDelay < t.delay)
                    {
                        continue;
                    }
                    d = t.elapsedDelay - t.delay;
                    t.elapsedDelay = t.delay;
                    t.delayComplete = true;
                }
                try
                {
                    t.Goto(t.fullPosition + d);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogWarning("DOTween: tween killed after an error in its target or callback: " + e.Message);
                    Kill(t, false);
                    continue;
                }
                if (t.isComplete && t.autoKill)
                {
                    Kill(t, false);
                }
            }
        }

        internal static void Clear()
        {
            foreach (Tween t in tweens)
            {
                t.active = false;
                t.isPlaying = false;
            }
            tweens.Clear();
        }
    }

    /// <summary>
    /// Every tween here advances only in Update. DOTween can also update tweens in LateUpdate,
    /// FixedUpdate or manually, according to each tween's update type.
    /// </summary>
    public class DOTweenComponent : UnityEngine.MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(UnityEngine.Time.deltaTime, UnityEngine.Time.unscaledDeltaTime);
        }

        private void OnDestroy()
        {
            TweenManager.Clear();
        }
    }

    /// <summary>
    /// This stub has only five eases, whereas DOTween's Ease starts with Unset and has many more
    /// families, such as Sine, Cubic and Elastic. As a result the numeric values of these members
    /// differ from DOTween's.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InBack, OutBack,
        OutBounce
    }

    internal static class EaseManager
    {
        internal static float Evaluate(Ease ease, float time, float duration, float overshoot, float period)
        {
            float t = Math.Min(Math.Max(time / duration, 0f), 1f);
            float s = overshoot;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutBack:
                    return (t - 1f) * (t - 1f) * ((s + 1f) * (t - 1f) + s) + 1f;
                case Ease.OutBounce:
                    return Bounce(t);
                default:
                    return t;
            }
        }

        private static float Bounce(float t)
        {
            if (t < 1f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
