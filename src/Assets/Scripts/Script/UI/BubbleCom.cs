/*
 * Shows a speech bubble with text at a world position. SetBubbleTxt fills it, records the start
 * time, activates it and sets the size fitter to preferred size after 0.02 seconds. Each frame the
 * bubble destroys itself once the duration has passed. Otherwise it tracks realPos, unless realPos
 * is the zero vector.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleCom : MonoBehaviour
{
    public Text bubbleTxt;
    public string word;
    public Vector3 realPos;
    public float duration;
    private Vector3 cameraPos;
    private float startTime;
    public ContentSizeFitter sizeFitter;

    // 显示气泡
    public void SetBubbleTxt(string txt, Vector3 pos, float dur)
    {
        word = txt;
        realPos = pos;
        duration = dur;
        bubbleTxt.text = txt;
        startTime = Time.time;
        gameObject.SetActive(true);
        SupportBehavior.inst.AddCbAfter(0.02f, ()=>
        {
            sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        });
        ResetPos();
    }

    private void Update()
    {
        // 持续一段时间
        if(Time.time - startTime > duration)
        {
            Destroy(gameObject);
            return;
        }

        // 跟随人头
        if (realPos != Vector3.zero)
            ResetPos();
    }

    private void ResetPos()
    {
        // Projects the world point to the screen with the main camera, then back into the UI
        // camera's world space, so the bubble sits over that point.
        cameraPos = Camera.main.WorldToScreenPoint(realPos);
        cameraPos = Mgr.uiMgr.GetUICam().ScreenToWorldPoint(cameraPos);
        transform.position = cameraPos;
    }
    
}
