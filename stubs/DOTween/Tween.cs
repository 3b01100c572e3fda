// Stand-in for DOTween (DG.Tweening), which no package registry serves: tweens, tweeners, sequences and eases.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum LoopType
    {
        Restart, Yoyo, Incremental
    }

    public enum RotateMode
    {
        Fast, FastBeyond360
    }

    public abstract class Tween
    {
        public object id;
        public object target;
        public bool active = true;
        public bool isPlaying = true;
        public bool isComplete;
        public bool playedOnce;
        public bool isSequenced;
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
        public T changeValue;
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

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Item> m_items = new List<Item>();
        private float m_lastPos = -1f;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal float LastTweenStart { get; private set; }

        internal void Add(float at, Tween t)
        {
            if (t == null || t.isSequenced)
            {
                return;
            }
            TweenManager.Remove(t);
            t.isSequenced = true;
            t.autoKill = false;
            t.delay = 0f;
            t.elapsedDelay = 0f;
            t.delayComplete = true;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            m_items.Add(new Item { start = at, tween = t });
            LastTweenStart = at;
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void AddCallback(float at, TweenCallback cb)
        {
            m_items.Add(new Item { start = at, callback = cb });
            duration = Math.Max(duration, at);
        }

        internal void Shift(float amount)
        {
            foreach (Item it in m_items)
            {
                it.start += amount;
            }
            LastTweenStart += amount;
            duration += amount;
        }

        protected override void OnLoopEnded(int loopIndex)
        {
            float end = loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? 0f : duration;
            ApplyAt(end, 0);
            if (loopType != LoopType.Yoyo)
            {
                OnRewound();
            }
            else if (loopIndex % 2 == 1)
            {
                m_lastPos = -1f;
            }
        }

        protected override void OnRewound()
        {
            for (int i = m_items.Count - 1; i >= 0; i--)
            {
                m_items[i].tween?.Rewind(true);
            }
            m_lastPos = -1f;
        }

        protected override void ApplyAt(float loopPosition, int increments)
        {
            float p = duration > 0f ? EaseManager.Evaluate(easeType, loopPosition, duration, easeOvershootOrAmplitude, easePeriod) * duration : 0f;
            bool forward = p > m_lastPos;
            for (int i = 0; i < m_items.Count && active; i++)
            {
                Item it = m_items[i];
                if (it.tween != null)
                {
                    float local = Math.Min(Math.Max(p - it.start, 0f), it.tween.FullDuration);
                    if ((p >= it.start && !it.tween.playedOnce) || (it.tween.playedOnce && local != it.tween.fullPosition))
                    {
                        it.tween.Goto(local);
                    }
                }
                else if (forward && it.start > m_lastPos && it.start <= p)
                {
                    it.callback?.Invoke();
                }
            }
            m_lastPos = p;
        }

        internal void KillChildren()
        {
            foreach (Item it in m_items)
            {
                if (it.tween is Sequence s)
                {
                    s.KillChildren();
                }
                it.tween?.DoKill();
            }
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

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void Kill(Tween t, bool complete)
        {
            if (t == null || !t.active || t.isSequenced)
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
            if (t is Sequence s)
            {
                s.KillChildren();
            }
            t.DoKill();
        }

        internal static void Complete(Tween t)
        {
            if (!t.active || t.isComplete || t.isSequenced)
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
            Tween[] snapshot = tweens.ToArray();
            foreach (Tween t in snapshot)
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

    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash,
        INTERNAL_Zero, INTERNAL_Custom
    }

    internal static class EaseManager
    {
        private const float HalfPi = (float)(Math.PI / 2);
        private const float TwoPi = (float)(Math.PI * 2);

        internal static float Evaluate(Ease ease, float time, float duration, float overshoot, float period)
        {
            float t = Math.Min(Math.Max(time / duration, 0f), 1f);
            float s = overshoot;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine:
                    return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad:
                    return t * t;
                case Ease.Unset:
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return Pow(t - 1f, 3) + 1f;
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : Pow(2f * t - 2f, 3) / 2f + 1f;
                case Ease.InQuart:
                    return Pow(t, 4);
                case Ease.OutQuart:
                    return 1f - Pow(t - 1f, 4);
                case Ease.InOutQuart:
                    return t < 0.5f ? 8f * Pow(t, 4) : 1f - Pow(-2f * t + 2f, 4) / 2f;
                case Ease.InQuint:
                    return Pow(t, 5);
                case Ease.OutQuint:
                    return 1f + Pow(t - 1f, 5);
                case Ease.InOutQuint:
                    return t < 0.5f ? 16f * Pow(t, 5) : 1f - Pow(-2f * t + 2f, 5) / 2f;
                case Ease.InExpo:
                    return t == 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.OutExpo:
                    return t == 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t == 0f || t == 1f)
                    {
                        return t;
                    }
                    return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
                case Ease.InCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f : ((float)Math.Sqrt(1f - Pow(-2f * t + 2f, 2)) + 1f) / 2f;
                case Ease.InElastic:
                    return 1f - Elastic(1f - t, period);
                case Ease.OutElastic:
                    return Elastic(t, period);
                case Ease.InOutElastic:
                    return t < 0.5f ? (1f - Elastic(1f - 2f * t, period)) / 2f : (1f + Elastic(2f * t - 1f, period)) / 2f;
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutBack:
                    return (t - 1f) * (t - 1f) * ((s + 1f) * (t - 1f) + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    return t < 0.5f ? 2f * t * t * ((s + 1f) * 2f * t - s) : 0.5f * (Pow(2f * t - 2f, 2) * ((s + 1f) * (2f * t - 2f) + s) + 2f);
                case Ease.InBounce:
                    return 1f - Bounce(1f - t);
                case Ease.OutBounce:
                    return Bounce(t);
                case Ease.InOutBounce:
                    return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
                case Ease.INTERNAL_Zero:
                    return 1f;
                default:
                    return t;
            }
        }

        private static float Pow(float v, int n)
        {
            return (float)Math.Pow(v, n);
        }

        private static float Elastic(float t, float period)
        {
            if (t == 0f || t == 1f)
            {
                return t;
            }
            float p = period > 0f ? period : 0.3f;
            return (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - p / 4f) * TwoPi / p) + 1f;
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
