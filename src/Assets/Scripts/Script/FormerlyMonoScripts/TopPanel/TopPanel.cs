/*
 * Top bar showing the coin and gem counts and the prisoner-release progress. Init fills the values
 * from DataStatic.player, then subscribes to OnCoinChange, OnGemChange and OnReleasePrisoner so
 * later changes arrive by event; Close unsubscribes. The static Add opens the panel through the UI
 * manager and chooses which of the three containers are visible.
 */
using UnityEngine;

public class TopPanel : CFramework.UIObject
{
    public TopPanelCom m_panel;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<TopPanelCom>();
        InitData();
        InitEvts();
    }

    private void InitData()
    {
        m_panel.CoinNumTxt.text = DataStatic.player.GetCoin().ToString();
        m_panel.GemNumTxt.text = DataStatic.player.GetGem().ToString();

        SetReleasePrisonerLack();
    }

    private void InitEvts()
    {
        EvtDispatcher.AddListener(Events.OnCoinChange, OnCoinChange);
        EvtDispatcher.AddListener(Events.OnGemChange, OnGemChange);
        EvtDispatcher.AddListener(Events.OnReleasePrisoner, OnReleasePrisoner);
    }

    private void DisposeEvts()
    {
        EvtDispatcher.RemoveListener(Events.OnCoinChange, OnCoinChange);
        EvtDispatcher.RemoveListener(Events.OnGemChange, OnGemChange);
        EvtDispatcher.RemoveListener(Events.OnReleasePrisoner, OnReleasePrisoner);
    }

    private void OnCoinChange(object[] args)
    {
        // The first argument must be a boxed int holding the new total; any other type throws on
        // unboxing.
        var coinNum = (int)args[0];
        m_panel.CoinNumTxt.text = coinNum.ToString();
    }

    private void OnGemChange(object[] args)
    {
        var gemNum = (int)args[0];
        m_panel.GemNumTxt.text = gemNum.ToString();
    }

    private void OnReleasePrisoner(object[] args)
    {
        SetReleasePrisonerLack();
    }

    private void SetReleasePrisonerLack()
    {
        var MaxPrisonerNum = DataStatic.player.GetLastCityMaxReleasePrisonerRequestNum();
        var leftPrisonerNum = DataStatic.player.GetLastCityCurrentReleasePrisonerNum();

        // A zero in either count gives 0 and avoids dividing by zero; e.g. 3 of 10 gives a fill of
        // 0.3.
        var process = MaxPrisonerNum == 0 || leftPrisonerNum == 0 ? 0 : (float)leftPrisonerNum / MaxPrisonerNum;

        m_panel.ProgressBGImg.fillAmount = process;

        // Shows the remainder, max minus current: 10 and 3 gives 7.
        m_panel.PrisonerTargetTxt.text = "需改造" + (MaxPrisonerNum - leftPrisonerNum) + "人";
    }
    public override int GetCurrentSortLayer()
    {
        return 998;
    }

    public static void Add(bool showCoin, bool showGem, bool showPrisonTarget)
    {
        TopPanel topPanel = Mgr.uiMgr.Add<TopPanel>(true);
        // Visibility is set after Add returns the panel, so the flags from the latest call decide
        // which containers show.
        topPanel.SetContainer(showCoin, showGem, showPrisonTarget);
    }

    public void SetContainer(bool showCoin, bool showGem, bool showPrisonTarget)
    {
        m_panel.CoinContainer.SetActive(showCoin);
        m_panel.GemContainer.SetActive(showGem);
        m_panel.PrisonerContainer.SetActive(showPrisonTarget);
    }

    public override void Close()
    {
        DisposeEvts();
        base.Close();
    }
}
