/*
 * Plays DOTween open and close animations on a panel for each effect in the list, all using the
 * same duration. Scale grows from 0.6 to full size with an OutBack overshoot on open and shrinks
 * back to 0.6 with InBack on close. Fade moves a CanvasGroup's alpha from 0 to 1 or down to 0,
 * adding the group if the object has none.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace CFramework
{
    public static class UIPanelTweenCtrl
    {
        public const float SCALE_FROM = 0.6f;

        public static void PushTweenInHandler(GameObject go, List<eUIEffect> effects, float sec, bool iosFix)
        {
            for (int i = 0; i < effects.Count; i++)
            {
                switch (effects[i])
                {
                    case eUIEffect.Scale:
                        // Kills any running scale tween first, so a close that is still playing
                        // cannot fight the open.
                        go.transform.DOKill();
                        go.transform.localScale = Vector3.one * SCALE_FROM;
                        go.transform.DOScale(Vector3.one, sec).SetEase(Ease.OutBack);
                        break;
                    case eUIEffect.Fade:
                        var inGroup = go.GetMissingComponent<CanvasGroup>();
                        inGroup.DOKill();
                        inGroup.alpha = 0;
                        inGroup.DOFade(1, sec);
                        break;
                }
            }
        }

        public static void PopTweenOutHandler(GameObject go, List<eUIEffect> effects, float sec, bool iosFix)
        {
            for (int i = 0; i < effects.Count; i++)
            {
                switch (effects[i])
                {
                    case eUIEffect.Scale:
                        go.transform.DOKill();
                        // Close does not reset the scale first, so it shrinks from wherever the
                        // open tween left it.
                        go.transform.DOScale(Vector3.one * SCALE_FROM, sec).SetEase(Ease.InBack);
                        break;
                    case eUIEffect.Fade:
                        var outGroup = go.GetMissingComponent<CanvasGroup>();
                        outGroup.DOKill();
                        // Alpha is not reset either, so the fade starts from the current value.
                        outGroup.DOFade(0, sec);
                        break;
                }
            }
        }
    }
}
