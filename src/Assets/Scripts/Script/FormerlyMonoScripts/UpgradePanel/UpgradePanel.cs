/*
 * Upgrade screen: InitDatas rebuilds one tab button per UpgradeModel from a prefab and selects a
 * tab. Selecting a tab fills the details and shows either unlock or upgrade. Buying spends coins
 * through DataStatic.player, and the caller's callbacks are told when a locked item is selected,
 * when an unlocked one is shown, and when the panel closes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UpgradePanel : CFramework.UIObject
{
    public UpgradePanelCom m_panel;
    public List<UpgradePanelUpgradeBtnCom> upgradeBtns = new List<UpgradePanelUpgradeBtnCom>();
    /// <summary>
    /// -1 means no tab chosen yet; any other value is an index into upgradeBtns that is kept across
    /// rebuilds.
    /// </summary>
    int currentTabBtnIndex = -1;
    UpgradeModel currentUpgradeModel;
    System.Action<int, bool> onShowUnlockObjCb;
    System.Action onRefreshObjCb;
    System.Action onCloseCb;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<UpgradePanelCom>();
        InitEvt();
    }

    public void InitDatas(List<UpgradeModel> upgrades, Action<int, bool> showUnlockObjCb, Action refreshCb, Action closeCb)
    {
        onShowUnlockObjCb = showUnlockObjCb;
        onRefreshObjCb = refreshCb;
        onCloseCb = closeCb;
        // Old buttons are destroyed first, so a repeated call replaces the buttons instead of
        // adding to them.
        CleanAllBtns();
        for (int i = 0; i < upgrades.Count; i++)
        {
            // Clones go under the prefab's own parent and are activated explicitly, so they show
            // even if the template is inactive.
            var go = GameObject.Instantiate(m_panel.UpgradeBtnPrefab.gameObject, m_panel.UpgradeBtnPrefab.transform.parent);
            go.SetActive(true);
            var com = go.GetComponent<UpgradePanelUpgradeBtnCom>();
            com.SetUpgradeModel(upgrades[i], OnSelectItem);
            this.upgradeBtns.Add(com);
        }
        if (upgradeBtns.Count > 0)
        {
            // Reuses the last selected index, so a refresh with the same list keeps the same tab.
            if (currentTabBtnIndex == -1)
                OnSelectItem(upgradeBtns[0]);
            else
                OnSelectItem(upgradeBtns[currentTabBtnIndex]);
        }
    }

    private void OnSelectItem(UpgradePanelUpgradeBtnCom upgradeItemCom)
    {
        for (int i = 0; i < upgradeBtns.Count; i++)
        {
            upgradeBtns[i].Select(upgradeBtns[i] == upgradeItemCom);
        }
        currentTabBtnIndex = upgradeBtns.IndexOf(upgradeItemCom);
        currentUpgradeModel = upgradeItemCom.GetUpgradeModel();
        ShowInfo(currentUpgradeModel);
    }

    private void ShowInfo(UpgradeModel model)
    {
        m_panel.itemTitleTxt.text = currentUpgradeModel.GetCurrentLvNameStr();
        m_panel.itemLevelTxt.text = "Lv." + (currentUpgradeModel.GetCurrentLv() + 1);
        m_panel.itemUpgradeInfoTxt.text = currentUpgradeModel.GetCurrentLvInfo();
        m_panel.itemUnlockPriceTxt.text = currentUpgradeModel.GetUnlockCost().ToString();
        m_panel.itemUpgradePriceTxt.text = currentUpgradeModel.GetUpgradeCost().ToString();
        m_panel.itemIcon.sprite = currentUpgradeModel.GetItemIcon();
        // Levels are zero-based, so level 0 shows "Lv.1" and a locked -1 shows "Lv.0"; the fill is
        // level over max, e.g. 2 of 4 gives 0.5.
        m_panel.itemLevelProgressImg.fillAmount = (float)currentUpgradeModel.GetCurrentLv() / currentUpgradeModel.GetMaxLv();
        EnableUpgradeBtn(currentUpgradeModel.GetCurrentLv() >= 0, model.upgradeDatas.Count, model.level);

        // A locked item asks the caller to show its unlockable object by itemId; an unlocked one
        // only asks for a refresh.
        if (currentUpgradeModel.GetCurrentLv() < 0)
        {
            onShowUnlockObjCb?.Invoke(model.itemId, true);
        }
        else
        {
            onRefreshObjCb?.Invoke();
        }
    }

    private void EnableUpgradeBtn(bool enable, int levelNum, int lv)
    {
        // The last level index is levelNum - 1, so both buttons hide at max level: 5 levels at lv
        // 4 gives false.
        bool canupgrade = lv < (levelNum - 1);
        m_panel.unlockBtn.gameObject.SetActive(!enable && canupgrade);
        m_panel.upgradeBtn.gameObject.SetActive(enable && canupgrade);
    }

    private void CleanAllBtns()
    {
        // DestroyImmediate removes the old buttons within this call, so new clones are never laid
        // out beside buttons still waiting for destruction.
        for (int i = upgradeBtns.Count - 1; i > -1; i--)
        {
            GameObject.DestroyImmediate(upgradeBtns[i].gameObject);
        }
        upgradeBtns.Clear();
    }

    private void InitEvt()
    {
        m_panel.unlockBtn.onClick.AddListener(OnClickUnlock);
        m_panel.upgradeBtn.onClick.AddListener(OnClickUpgrade);
        m_panel.CloseBtn.onClick.AddListener(OnClickClose);
        m_panel.UpgradeTabBtn.clickCb = SwitchToUpgradeContainer;
        m_panel.HireBtn.clickCb = SwitchToHireContainer;
        EvtDispatcher.AddListener(Events.OnItemUpgrade, OnItemUpgrade);
    }

    private void DisposeEvt()
    {
        m_panel.unlockBtn.onClick.RemoveListener(OnClickUnlock);
        m_panel.upgradeBtn.onClick.RemoveListener(OnClickUpgrade);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickClose);
        EvtDispatcher.RemoveListener(Events.OnItemUpgrade, OnItemUpgrade);
    }

    private void SwitchToUpgradeContainer()
    {
        m_panel.upgradeContainer.SetActive(true);
        m_panel.hireContainer.SetActive(false);
    }

    private void SwitchToHireContainer()
    {
        m_panel.hireContainer.SetActive(true);
        m_panel.upgradeContainer.SetActive(false);
    }

    private void OnClickUnlock()
    {
        var cost = currentUpgradeModel.GetUnlockCost();
        // Unlocking makes the same UpgradeItem call as upgrading, using the unlock cost instead of
        // the upgrade cost.
        DataStatic.player.SpentCoin(cost, () =>
        {
            DataStatic.player.UpgradeItem(currentUpgradeModel.GetDataId(), currentUpgradeModel.GetRoomId(), currentUpgradeModel.itemId);
        }, () =>
        {
        });
    }

    private void OnClickUpgrade()
    {
        var cost = currentUpgradeModel.GetUpgradeCost();
        DataStatic.player.SpentCoin(cost, () =>
        {
            DataStatic.player.UpgradeItem(currentUpgradeModel.GetDataId(), currentUpgradeModel.GetRoomId(), currentUpgradeModel.itemId);
        }, () =>
        {
        });
    }

    private void OnItemUpgrade(object[] args)
    {
    }

    private void OnClickClose()
    {
        Mgr.uiMgr.Close<UpgradePanel>(true);
    }

    public override void Close()
    {
        // onCloseCb runs before listeners are removed and before the base close, so the caller
        // reacts while the panel is still intact.
        onCloseCb?.Invoke();
        DisposeEvt();
        base.Close();
    }
}
