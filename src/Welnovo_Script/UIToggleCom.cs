/*
 * Flips a boolean when its Button is clicked and tweens a background color and a knob's local
 * position to match, reporting the new state through toggleCallback. Toggle and SetEnable both end
 * in Refresh, which starts the DOTween color and move tweens.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using DG.Tweening;
public class UIToggleCom : MonoBehaviour
{
    public bool isEnable=true;
    public GameObject button;
    public Image bgImg;
    public Color disable;
    public Color enable;
    public Vector3 disableVec;
    public Vector3 enableVec;
    public Button btn;
    public Action<bool> toggleCallback;
    void Start()
    {
        // Added here and removed in OnDestroy, so btn must be assigned before Start.
        btn.onClick.AddListener(Toggle);

    }

    private void OnDestroy() {
        btn.onClick.RemoveListener(Toggle);
    }

    public void Toggle()
    {
        isEnable=!isEnable;
        Refresh(false);
    }

    public void SetEnable(bool flag,bool immediate=false)
    {
        isEnable = flag;
        Refresh(immediate);
    }

    void Refresh(bool immediate)
    {
        // A zero duration makes immediate calls reach the final look right away.
        var duration = immediate?0:0.3f;
        var color = isEnable?enable:disable;
        var vec = isEnable?enableVec:disableVec;
        bgImg.DOColor(color,duration);
        button.transform.DOLocalMove(vec,duration);
        // Runs on SetEnable as well as on clicks.
        if(toggleCallback!=null)
        {
            toggleCallback(isEnable);
        }
    }
}
