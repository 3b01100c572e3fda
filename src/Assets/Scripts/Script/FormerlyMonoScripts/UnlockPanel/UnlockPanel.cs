/*
 * Purchase dialog for unlocking a prison room, torture room or dining hall in a given queue.
 * ShowUnlock opens the panel, picks the price and unlock action for the type, and shows the price.
 * A click deducts the coins, runs the action, closes the panel and then calls the caller's
 * callback. Init adds a UI mask and Close removes it.
 */
using UnityEngine;

public class UnlockPanel : CFramework.UIObject
{
    public UnlockPanelCom m_panel;
    int unlockPrice;
    System.Action unlockCallback;
    int queueId;
    System.Action customerCallback;

    public override void Init()
    {
        base.Init();
        m_panel = m_go.GetComponent<UnlockPanelCom>();
        m_panel.UnlockBtn.onClick.AddListener(OnClickUnlock);
        Mgr.uiMgr.AddMask(this);
    }

    public static void ShowUnlock(eUnlockType unlockType, int queueId, System.Action cb)
    {
        var panel = Mgr.uiMgr.Add<UnlockPanel>(true);
        panel.customerCallback = cb;
        // A type with no case keeps a price of 0 and a null unlockCallback, so a click deducts
        // nothing and only closes the panel and calls cb.
        switch (unlockType)
        {
            case eUnlockType.PrisonRoom:
                panel.unlockPrice = DataStatic.player.GetUnlockPrisonRoomPrice();
                panel.unlockCallback = panel.UnlockPrisonRoom;
                panel.queueId = queueId;
                break;
            case eUnlockType.TortureRoom:
                panel.unlockPrice = DataStatic.player.GetUnlockTortureRoomPrice();
                panel.unlockCallback = panel.UnlockTortureRoom;
                panel.queueId = queueId;
                break;
            case eUnlockType.DiningHall:
                panel.unlockPrice = DataStatic.player.GetUnlockDiningHallPrice();
                panel.unlockCallback = panel.UnlockDiningHall;
                panel.queueId = queueId;
                break;
        }
        panel.m_panel.CoinTxt.text = panel.unlockPrice.ToString();
    }

    private void OnClickUnlock()
    {
        var coinNum = DataStatic.player.GetCoin();
        // With too few coins nothing happens and the panel stays open; e.g. 80 coins against a
        // price of 100 is ignored.
        if (coinNum >= unlockPrice)
        {
            DataStatic.player.SetCoin(coinNum - unlockPrice);
            unlockCallback?.Invoke();
            // The panel is closed before customerCallback runs, so the callback sees the UI
            // without this panel.
            Mgr.uiMgr.Close<UnlockPanel>(true);
            customerCallback?.Invoke();
        }
    }

    public void UnlockPrisonRoom()
    {
        DataStatic.player.UnlockPrisonRoom(queueId);
    }

    public void UnlockTortureRoom()
    {
        DataStatic.player.UnlockTortureRoom(queueId);
    }

    public void UnlockDiningHall()
    {
        DataStatic.player.UnlockDiningHall(queueId);
    }

    public override void Close()
    {
        base.Close();
        Mgr.uiMgr.CloseMask(this);
    }
}
