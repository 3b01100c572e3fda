/*
 * Main HUD logic: Init binds MainPanelCom and subscribes to OnTalkBubble, cloning the bubble
 * template for each event, and Close unsubscribes, so Init and Close must stay paired.
 */
using DG.Tweening;
using UnityEngine;

public class MainPanel : CFramework.UIObject
{
    public MainPanelCom m_panel;
    private float animDistance = 1000;

    public override void Init()
    {
        base.Init();
        m_panel = this.m_go.GetComponent<MainPanelCom>();
        InitEvts();
    }

    private void InitEvts()
    {
        EvtDispatcher.AddListener(Events.OnTalkBubble, OnTalkBubble);
    }

    private void DisposeEvts()
    {
        EvtDispatcher.RemoveListener(Events.OnTalkBubble, OnTalkBubble);
    }

    /// <summary>
    /// Arguments are positional: a string, a Vector3 and a boxed float; any other order or type
    /// throws InvalidCastException on the casts.
    /// </summary>
    private void OnTalkBubble(object[] args)
    {
        string str = (string)args[0];
        Vector3 pos = (Vector3)args[1];
        float sec = (float)args[2];
        ShowBubble(str, pos, sec);

    }

    private void ShowBubble(string word, Vector3 pos, float sec)
    {
        GameObject GO_Bubble = GameObject.Instantiate(m_panel.bubbleTxt.gameObject, m_panel.bubbleTxt.transform.parent);
        BubbleCom bubbleCom = GO_Bubble.GetComponent<BubbleCom>();
        bubbleCom.SetBubbleTxt(word, pos, sec);
    }

    public override void Close()
    {
        DisposeEvts();
        base.Close();
    }

    public void HideElements()
    {
        ShowElements(false);
    }

    public void ShowElements()
    {
        ShowElements(true);
    }

    /// <summary>
    /// true moves TopRoot down and BottomRoot up by 1000 units over 0.5 s, and false does the
    /// reverse. Offsets add to the current position, so two calls in the same direction move twice
    /// as far.
    /// </summary>
    public void ShowElements(bool showAnim)
    {
        var animSign = showAnim ? -1 : 1;
        m_panel.TopRoot.transform.DOLocalMove(m_panel.TopRoot.transform.localPosition + new Vector3(0, animDistance * animSign, 0), 0.5f);
        m_panel.BottomRoot.transform.DOLocalMove(m_panel.BottomRoot.transform.localPosition - new Vector3(0, animDistance * animSign, 0), 0.5f);
    }
}
