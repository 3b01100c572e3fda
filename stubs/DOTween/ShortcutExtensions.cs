// Stand-in for DOTween (DG.Tweening), which no package registry serves: the DO... shortcuts on Unity objects.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static T Target<T>(T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        /// <summary>
        /// snapping is ignored in this stub, whereas DOTween's DOMove rounds the tweened values to
        /// whole numbers when snapping is true.
        /// </summary>
        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position, v => target.position = v, endValue, duration), target);
        }

        /// <summary>
        /// snapping is ignored here as well, unlike DOTween.
        /// </summary>
        public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);
        }

        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Target(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        }

        public static TweenerCore<Vector3> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }

        public static TweenerCore<Vector3> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }

        private static TweenerCore<Vector3> Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            DOGetter<Vector3> get = () => local ? target.localEulerAngles : target.eulerAngles;
            DOSetter<Vector3> set = v =>
            {
                if (local)
                {
                    target.localRotation = Quaternion.Euler(v);
                }
                else
                {
                    target.rotation = Quaternion.Euler(v);
                }
            };
            Func<Vector3, Vector3, float, Vector3> lerp = (a, b, t) => a + (b - a) * t;
            if (mode == RotateMode.Fast)
            {
                lerp = (a, b, t) => a + new Vector3(Shortest(a.x, b.x), Shortest(a.y, b.y), Shortest(a.z, b.z)) * t;
            }
            return Target(DOTween.Make(get, set, endValue, duration, lerp, (a, b) => a + b), target);
        }

        private static float Shortest(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        public static TweenerCore<float> DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.orthographicSize, v => target.orthographicSize = v, endValue, duration), target);
        }

        public static TweenerCore<Color> DOColor(this Graphic target, Color endValue, float duration)
        {
            return Target(DOTween.To(() => target.color, v => target.color = v, endValue, duration), target);
        }

        public static TweenerCore<Color> DOColor(this Material target, Color endValue, float duration)
        {
            return Target(DOTween.To(() => target.color, v => target.color = v, endValue, duration), target);
        }

        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.color.a, v =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, v);
            }, endValue, duration), target);
        }

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration), target);
        }

        /// <summary>
        /// DOTween's DOText also takes richTextEnabled, scrambleMode and scrambleChars arguments,
        /// but this stub takes only the end text and the duration.
        /// </summary>
        public static TweenerCore<string> DOText(this Text target, string endValue, float duration)
        {
            return Target(DOTween.Make<string>(() => target.text ?? "", v => target.text = v, endValue ?? "", duration, TypeText, null), target);
        }

        private static string TypeText(string start, string end, float t)
        {
            t = Math.Min(Math.Max(t, 0f), 1f);
            int n = (int)Math.Round(end.Length * t);
            string shown = end.Substring(0, n);
            if (start.Length <= n)
            {
                return shown;
            }
            return shown + start.Substring(n, (int)Math.Round((start.Length - n) * (1f - t)));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
