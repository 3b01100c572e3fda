/*
 * Runs the court dialogue panel. While open it locks the camera and hides the main and top panels,
 * and Close restores them. InitEvt resets the buttons and picks the plaintiff flow or the
 * two-round selection flow by event type. Each flow awaits the dialogue lines, two seconds apart,
 * then turns on both buttons with listeners and labels. Every verdict calls onReleaseCb or
 * onSendToPrisonCb with one person and closes the panel. SetPlanitiffAndCriminal must come before
 * any dialogue, since both show methods animate those people.
 */
using CFramework;
using DG.Tweening;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class CourtPanel : UIObject
{
    public CourtPanelCom m_panel;
    /// <summary>
    /// Counts advances in the plaintiff flow. Even values show the plaintiff's lines and odd values
    /// the criminal's, and only 0 offers the fixed verdict buttons.
    /// </summary>
    public int currentDialogIndex = 0;
    private EvtModel currentModel;
    /// <summary>
    /// The most recent dialogue line; its arrow is hidden when the next line appears.
    /// </summary>
    private CourtPanelDialogCom lastDialogCom;
    /// <summary>
    /// Receives whichever person is released; it is invoked just before the panel closes.
    /// </summary>
    public System.Action<BasePeopleCom> onReleaseCb;
    public System.Action<BasePeopleCom> onSendToPrisonCb;
    private BasePeopleCom plaintiff;
    private BasePeopleCom criminal;

    public override void Init()
    {
        base.Init();
        // The UI changes below are undone in Close, in reverse order.
        m_panel = m_go.GetComponent<CourtPanelCom>();
        LockCamera(true);
        HideMainPnl(true);
        HideTopPanel(true);
    }

    public void SetPlanitiffAndCriminal(BasePeopleCom p, BasePeopleCom c)
    {
        plaintiff = p;
        criminal = c;
    }

    private void LockCamera(bool locked)
    {
        if (locked)
        {
            MonoSingleton<CameraMovementController>.inst.Lock();
        }
        else
        {
            MonoSingleton<CameraMovementController>.inst.Unlock();
        }
    }

    private void HideMainPnl(bool hide)
    {
        var mainPnl = Mgr.uiMgr.Get<MainPanel>();
        if (mainPnl != null)
        {
            if (hide)
                mainPnl.HideElements();
            else
                mainPnl.ShowElements();
        }
    }

    private void HideTopPanel(bool hide)
    {
        var topPanel = Mgr.uiMgr.Get<TopPanel>();
        if (topPanel != null)
        {
            // Passing !hide to all three containers hides them while the court is open and shows
            // them again on close.
            topPanel.SetContainer(!hide, !hide, !hide);
        }
    }

    public override void Close()
    {
        HideMainPnl(false);
        HideTopPanel(false);
        LockCamera(false);
        base.Close();
    }

    public void InitEvt(EvtModel evt)
    {
        currentModel = evt;
        currentDialogIndex = 0;
        // Old listeners are removed so a reused panel does not fire verdicts left over from a
        // previous event.
        m_panel.CancelBtn.onClick.RemoveAllListeners();
        m_panel.ConfirmBtn.onClick.RemoveAllListeners();
        m_panel.CancelBtn.gameObject.SetActive(false);
        m_panel.ConfirmBtn.gameObject.SetActive(false);
        // Event types other than these two leave both buttons hidden and show no dialogue.
        switch (currentModel.GetEvtType())
        {
            case eEvtType.Plaintiff:
                PlaintiffDialog();
                break;
            case eEvtType.SelectOption:
                SelectOptionDialogR1();
                break;
        }
    }

    /// <summary>
    /// In round one, after both sides speak, Confirm moves on to round two and Cancel releases the
    /// criminal. Both labels come from the round-one selection.
    /// </summary>
    private async void SelectOptionDialogR1()
    {
        CleanBtnListener();
        var criminalDialog = currentModel.GetCriminalInfoTxt();
        var plaintiffDialog = currentModel.GetPlaintiffInfoTxt();
        await ShowPlaintiff(plaintiffDialog);
        await ShowCriminal(criminalDialog);

        m_panel.CancelBtn.gameObject.SetActive(true);
        m_panel.ConfirmBtn.gameObject.SetActive(true);

        m_panel.ConfirmBtn.onClick.AddListener(SelectOptionDialogR2);
        // The right and wrong labels are looked up with the same round-one selection, one for each
        // button.
        var rightSelection = currentModel.GetRightSelect(currentModel.GetSelectionR1());
        m_panel.ConfirmBtnTxt.text = rightSelection;

        m_panel.CancelBtn.onClick.AddListener(ReleaseCriminal);
        var wrongSelection = currentModel.GetWrongSelect(currentModel.GetSelectionR1());
        m_panel.CancelBtnTxt.text = wrongSelection;
    }

    /// <summary>
    /// Round two clears the round-one listeners and hides the buttons while the lines play. It then
    /// binds each button to the action and target of selection one or two.
    /// </summary>
    private async void SelectOptionDialogR2()
    {
        CleanBtnListener();
        m_panel.CancelBtn.gameObject.SetActive(false);
        m_panel.ConfirmBtn.gameObject.SetActive(false);
        var criminalDialog = currentModel.GetCriminalInfoR2Txt();
        var plaintiffDialog = currentModel.GetPlaintiffInfoR2Txt();
        await ShowPlaintiff(plaintiffDialog);
        await ShowCriminal(criminalDialog);

        m_panel.CancelBtn.gameObject.SetActive(true);
        m_panel.ConfirmBtn.gameObject.SetActive(true);
        
        var type = currentModel.GetSelection1Type();
        var selectRole = currentModel.GetSelect1Target();
        SetListener(m_panel.ConfirmBtn, type, selectRole);

        var rightSelection = currentModel.GetRightSelect(currentModel.GetSelectionR2());
        m_panel.ConfirmBtnTxt.text = rightSelection;

        var type2 = currentModel.GetSelection2Type();
        var selectRole2 = currentModel.GetSelect2Target();
        SetListener(m_panel.CancelBtn, type2, selectRole2);
        
        var wrongSelection = currentModel.GetWrongSelect(currentModel.GetSelectionR2());
        m_panel.CancelBtnTxt.text = wrongSelection;

    }

    /// <summary>
    /// Maps a selection type and role to one catch or release action. Any other combination adds no
    /// listener, so that button does nothing.
    /// </summary>
    private void SetListener(Button btn, eSelectionType selectType, eEvtRole selectRole)
    {
        // 抓人
        if (selectType == eSelectionType.Catch)
        {
            if(selectRole == eEvtRole.Criminal)
            {
                btn.onClick.AddListener(CatchCriminal);
            }
            else if(selectRole == eEvtRole.Plaintiff)
            {
                btn.onClick.AddListener(CatchPlaintiff);
            }
        }

        // 释放
        if(selectType == eSelectionType.Release)
        {
            if(selectRole == eEvtRole.Criminal)
            {
                btn.onClick.AddListener(ReleaseCriminal);
            }
            else if(selectRole == eEvtRole.Plaintiff)
            {
                btn.onClick.AddListener(ReleasePlaintiff);
            }
        }
        
    }

    private void CleanBtnListener()
    {
        m_panel.ConfirmBtn.onClick.RemoveAllListeners();
        m_panel.CancelBtn.onClick.RemoveAllListeners();
    }

    private void CatchCriminal()
    {
        OnSendToPrison(criminal);
    }

    private void CatchPlaintiff()
    {
        OnSendToPrison(plaintiff);
    }

    /// <summary>
    /// Each call shows one side's lines, chosen by the parity of currentDialogIndex. At index 0,
    /// Confirm jails the criminal and Cancel advances. From index 1 on, both buttons use the
    /// configured selections with round-two labels. For example, index 0 shows the plaintiff's
    /// lines, and after Cancel, index 1 shows the criminal's lines and then the option buttons.
    /// </summary>
    private async void PlaintiffDialog()
    {
        CleanBtnListener();
        m_panel.CancelBtn.gameObject.SetActive(false);
        m_panel.ConfirmBtn.gameObject.SetActive(false);
        var criminalDialog = currentModel.GetCriminalInfoTxt();
        var plaintiffDialog = currentModel.GetPlaintiffInfoTxt();
        switch (currentDialogIndex % 2)
        {
            case 0:
                await ShowPlaintiff(plaintiffDialog);
                break;
            case 1:
                await ShowCriminal(criminalDialog);
                break;
        }

        m_panel.CancelBtn.gameObject.SetActive(true);
        m_panel.ConfirmBtn.gameObject.SetActive(true);
        // 开始审判
        if (currentDialogIndex == 0)
        {
            m_panel.ConfirmBtn.onClick.AddListener(CatchCriminal);
            // The label is the criminal's name with a fixed suffix; the cancel label below is
            // built the same way.
            var sureTxt = currentModel.GetCriminalName() + "押入大牢";
            m_panel.ConfirmBtnTxt.text = sureTxt;

            m_panel.CancelBtn.onClick.AddListener(OnNextTxt);
            var next = currentModel.GetCriminalName() + "有何要说";
            m_panel.CancelBtnTxt.text = next;
        }
        // 有选做选项
        else
        {
            var type1 = currentModel.GetSelection1Type();
            var rol1 = currentModel.GetSelect1Target();
            SetListener(m_panel.ConfirmBtn, type1, rol1);

            var rightSelection = currentModel.GetRightSelect(currentModel.GetSelectionR2());
            m_panel.ConfirmBtnTxt.text = rightSelection;

            var type2 = currentModel.GetSelection2Type();
            var rol2 = currentModel.GetSelect2Target();
            SetListener(m_panel.CancelBtn, type2, rol2);

            var wrongSelection = currentModel.GetWrongSelect(currentModel.GetSelectionR2());
            m_panel.CancelBtnTxt.text = wrongSelection;
        }
    }

    private void ReleaseCriminal()
    {
        onReleaseCb?.Invoke(criminal);
        Mgr.uiMgr.Close<CourtPanel>();
    }

    private void ReleasePlaintiff()
    {
        onReleaseCb?.Invoke(plaintiff);
        Mgr.uiMgr.Close<CourtPanel>();
    }

    /// <summary>
    /// Advances the index before redrawing, so the redraw shows the other side's lines.
    /// </summary>
    private void OnNextTxt()
    {
        currentDialogIndex++;
        PlaintiffDialog();
    }

    /// <summary>
    /// Shared by both catch actions; the null-conditional call still lets the panel close when no
    /// callback is set.
    /// </summary>
    private void OnSendToPrison(BasePeopleCom p)
    {
        onSendToPrisonCb?.Invoke(p);
        Mgr.uiMgr.Close<CourtPanel>();
    }

    /// <summary>
    /// Plays the kneel animation, then for each line clones the left dialog template under the same
    /// parent, colours the names and waits 2000 ms, so three lines take about six seconds.
    /// </summary>
    private async Task ShowPlaintiff(string[] diaStrs)
    {
        plaintiff.PlayAnim(People.Kneel);
        for (int i = 0; i < diaStrs.Length; i++)
        {
            // The panel is checked before each line because every line waits two seconds, during
            // which the panel may close.
            if (m_panel != null && m_panel.gameObject != null)
            {
                if (lastDialogCom != null)
                    lastDialogCom.HideArrow();
                var newDialog = GameObject.Instantiate(m_panel.LeftDialogLygp.gameObject, m_panel.LeftDialogLygp.transform.parent);
                newDialog.SetActive(true);
                var strClr = SwitchNameColor(diaStrs[i]);
                newDialog.GetComponent<CourtPanelDialogCom>().SetDialogTxt(strClr);
                lastDialogCom = newDialog.GetComponent<CourtPanelDialogCom>();
                await Task.Delay(2000);
            }
        }
        plaintiff.PlayAnim(Prisoner.Kneel);
    }

    /// <summary>
    /// Same pattern as ShowPlaintiff, using the right-hand template and the criminal's animations.
    /// </summary>
    private async Task ShowCriminal(string[] diaStrs)
    {
        criminal.PlayAnim(People.Kneel);
        for (int i = 0; i < diaStrs.Length; i++)
        {
            if (lastDialogCom != null)
                lastDialogCom.HideArrow();
            var newDialog = GameObject.Instantiate(m_panel.RightDialogLygp.gameObject, m_panel.RightDialogLygp.transform.parent);
            newDialog.SetActive(true);
            var strClr = SwitchNameColor(diaStrs[i]);
            newDialog.GetComponent<CourtPanelDialogCom>().SetDialogTxt(strClr);
            lastDialogCom = newDialog.GetComponent<CourtPanelDialogCom>();
            await Task.Delay(2000);
        }
        criminal.PlayAnim(Prisoner.Kneel);
    }

    /// <summary>
    /// Wraps every occurrence of the criminal's name in red rich-text tags, then the plaintiff's
    /// name in blue.
    /// </summary>
    public string SwitchNameColor(string t)
    {
        var criminalName = currentModel.GetCriminalName();
        var plaintiffName = currentModel.GetPlaintiffName();
        // Criminal first: with names Thief and Farmer, "Thief robbed Farmer" becomes
        // "<color=red>Thief</color> robbed <color=blue>Farmer</color>".
        var newStr = t.Replace(criminalName, "<color=red>" + criminalName + "</color>");
        newStr = newStr.Replace(plaintiffName, "<color=blue>" + plaintiffName + "</color>");
        return newStr;
        
    }
}
