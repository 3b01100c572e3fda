// Stand-in for DOTween Pro's DOTweenAnimation component (DG.Tweening), which no package registry serves.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        /// <summary>
        /// DOTween Pro also offers types such as punch, shake and text animations, which this stub
        /// lacks.
        /// </summary>
        public enum AnimationType
        {
            None,
            Move,
            LocalMove,
            Rotate,
            LocalRotate,
            Scale,
            Color,
            Fade
        }

        public AnimationType animationType = AnimationType.None;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public string id = "";
        public bool isRelative;
        public bool isFrom;
        public bool autoPlay = true;
        public bool autoKill = true;
        public Vector3 endValueV3;
        public float endValueFloat;
        public Color endValueColor = Color.white;
        public Tween tween;

        private void Awake()
        {
            CreateTween();
        }

        private void OnDestroy()
        {
            if (tween != null && tween.active)
            {
                tween.Kill();
            }
            tween = null;
        }

        public void CreateTween()
        {
            Tweener t = null;
            // Color and Fade look only for a UI Graphic, so on other objects they create no tween;
            // the real component also drives renderers and other targets.
            Graphic graphic = GetComponent<Graphic>();
            switch (animationType)
            {
                case AnimationType.Move:
                    t = transform.DOMove(endValueV3, duration);
                    break;
                case AnimationType.LocalMove:
                    t = transform.DOLocalMove(endValueV3, duration);
                    break;
                case AnimationType.Rotate:
                    t = transform.DORotate(endValueV3, duration);
                    break;
                case AnimationType.LocalRotate:
                    t = transform.DOLocalRotate(endValueV3, duration);
                    break;
                case AnimationType.Scale:
                    t = transform.DOScale(endValueV3, duration);
                    break;
                case AnimationType.Color:
                    t = graphic != null ? graphic.DOColor(endValueColor, duration) : null;
                    break;
                case AnimationType.Fade:
                    t = graphic != null ? graphic.DOFade(endValueFloat, duration) : null;
                    break;
            }
            if (t == null)
            {
                return;
            }
            t.SetTarget(gameObject).SetDelay(delay).SetLoops(loops, loopType).SetAutoKill(autoKill).SetEase(easeType).SetRelative(isRelative);
            if (isFrom)
            {
                t.From(isRelative);
            }
            if (!string.IsNullOrEmpty(id))
            {
                t.SetId(id);
            }
            tween = t;
            if (!autoPlay)
            {
                tween.Pause();
            }
        }

        public void DOPlay()
        {
            DOTween.Play(gameObject);
        }

        public void DOPause()
        {
            DOTween.Pause(gameObject);
        }
    }
}
