// Stand-in for DOTween (DG.Tweening), which no package registry serves: the DOTween class and the settings/control extensions.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static bool defaultAutoKill = true;
        public static float timeScale = 1f;

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        internal static TweenerCore<T> Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            TweenerCore<T> t = new TweenerCore<T>(getter, setter, endValue, duration, lerp, add);
            TweenManager.Add(t);
            return t;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return Each(targetOrId, t => true, t => TweenManager.Kill(t, complete));
        }

        public static int Play(object targetOrId)
        {
            return Each(targetOrId, t => !t.isPlaying && !t.isComplete, t => t.Play());
        }

        public static int Pause(object targetOrId)
        {
            return Each(targetOrId, t => t.isPlaying, t => t.Pause());
        }

        private static int Each(object targetOrId, Func<Tween, bool> when, Action<Tween> action)
        {
            int n = 0;
            foreach (Tween t in TweenManager.tweens.ToArray())
            {
                // A null targetOrId matches every active tween in this stub, so Kill, Play or
                // Pause with null act on all of them; DOTween itself returns 0 and does nothing
                // for a null target or id.
                if (t.active && (targetOrId == null || Equals(t.target, targetOrId) || Equals(t.id, targetOrId)) && when(t))
                {
                    action(t);
                    n++;
                }
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// These setters change a tween even after it has been killed; DOTween's own setters return
        /// an inactive tween unchanged.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t.playedOnce)
            {
                return t;
            }
            t.delay = delay;
            t.elapsedDelay = 0f;
            t.delayComplete = delay <= 0f;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        public static T From<T>(this T t, bool isRelative = false) where T : Tweener
        {
            t.isFrom = true;
            t.isFromRelative = isRelative;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isPlaying)
            {
                t.isPlaying = true;
                if (t.isComplete)
                {
                    t.isPlaying = false;
                }
                else if (t.playedOnce)
                {
                    t.onPlay?.Invoke();
                }
            }
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t.active && t.isPlaying)
            {
                t.isPlaying = false;
                t.onPause?.Invoke();
            }
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            TweenManager.Kill(t, complete);
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (!t.active)
            {
                return;
            }
            bool moved = t.fullPosition > 0f || !t.delayComplete;
            t.Rewind(includeDelay);
            t.isPlaying = false;
            if (moved)
            {
                t.onRewind?.Invoke();
            }
        }

        public static bool IsComplete(this Tween t)
        {
            return t.active && t.isComplete;
        }

        public static int CompletedLoops(this Tween t)
        {
            return t.completedLoops;
        }
    }
}
