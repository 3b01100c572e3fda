/*
 * Covers the UI manager and reusable widgets. InitGame prepares managers and both static tables
 * before any panel is added. Build creates objects from ViewLoader's text description and returns
 * the first one. Order reads the canvas sorting order the manager assigned. Widget tests build
 * their own objects and step the engine once so component startup runs before their methods are
 * called.
 */
using CFramework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    private static void InitGame()
    {
        GameHarness.InitManagers();
        DicStatic.Init();
        DataStatic.Init();
    }

    private static GameObject Build(string view) => ViewLoader.BuildScene(view)[0];

    private static int Order(UIObject ui) => ui.m_go.GetComponent<Canvas>().sortingOrder;

    [Fact]
    public void AddGetCloseKeepSortLayersAndHideSystemPanels()
    {
        InitGame();
        // With these flags, the top panel's gem container is hidden.
        TopPanel.Add(true, false, true);
        var top = Mgr.uiMgr.Get<TopPanel>();
        var main = Mgr.uiMgr.Add<MainPanel>();
        var search = Mgr.uiMgr.Add<SearchPanel>();
        // The system top panel sits at 998. Ordinary panels take 2 and then 4, which leaves the
        // odd order below each panel free for the mask.
        Assert.Equal(998, Order(top));
        Assert.Equal(2, Order(main));
        Assert.Equal(4, Order(search));
        Assert.Same(((UIManager)Mgr.uiMgr).uiRoot.transform, search.m_go.transform.parent);
        Assert.False(top.m_panel.GemContainer.activeSelf);

        // Close destroys the object on the next step. The == null check uses Unity's
        // destroyed-object equality.
        Mgr.uiMgr.Close<MainPanel>();
        EngineLoop.Step(0.02f);
        Assert.Null(Mgr.uiMgr.Get<MainPanel>());
        Assert.True(main.m_go == null);
        // A bubble event with the main panel closed must not fail. The re-added main panel gets 6,
        // so orders keep counting up rather than reusing 2.
        EvtDispatcher.Trigger(Events.OnTalkBubble, "a", Vector3.zero, 1f);
        Assert.Equal(6, Order(Mgr.uiMgr.Add<MainPanel>()));

        // Closing a system panel only hides it and keeps it registered, and Add returns that same
        // instance shown again.
        top.isSystemUI = true;
        Mgr.uiMgr.Close<TopPanel>();
        Assert.Same(top, Mgr.uiMgr.Get<TopPanel>());
        Assert.False(top.m_go.activeSelf);
        Assert.Same(top, Mgr.uiMgr.Add<TopPanel>());
        Assert.True(top.m_go.activeSelf);

        // ClearAll removes ordinary panels and leaves the system panel hidden but registered.
        Mgr.uiMgr.ClearAll();
        EngineLoop.Step(0.02f);
        Assert.Null(Mgr.uiMgr.Get<SearchPanel>());
        Assert.Null(Mgr.uiMgr.Get<MainPanel>());
        Assert.False(top.m_go.activeSelf);
        // This Close call removes even the system panel. Afterward, a coin event no longer updates
        // its destroyed text.
        Mgr.uiMgr.Close<TopPanel>(true, true);
        EngineLoop.Step(0.02f);
        Assert.Null(Mgr.uiMgr.Get<TopPanel>());
        Assert.True(top.m_go == null);
        EvtDispatcher.Trigger(Events.OnCoinChange, 5);
        Assert.NotEqual("5", top.m_panel.CoinNumTxt.text);
    }

    [Fact]
    public void PopupTweensInAndOutAndMaskMovesToThePanelBelow()
    {
        InitGame();
        var mgr = (UIManager)Mgr.uiMgr;
        var search = mgr.Add<SearchPanel>();
        // The mask sits one sorting order below the panel and one sibling index before it.
        mgr.AddMask(search);
        Assert.Equal(Order(search) - 1, mgr.mask.GetComponent<Canvas>().sortingOrder);
        Assert.Equal(search.m_go.transform.GetSiblingIndex() - 1, mgr.mask.transform.GetSiblingIndex());

        bool paid = false;
        // The popup starts at scale 0.6 and alpha 0 and takes over the mask. After 0.4 seconds it
        // reaches scale 1 and alpha 1.
        UnlockPanel.ShowUnlock(eUnlockType.PrisonRoom, 1, () => paid = true);
        var unlock = mgr.Get<UnlockPanel>();
        var group = unlock.m_go.GetComponent<CanvasGroup>();
        Assert.Equal(0.6f, unlock.m_go.transform.localScale.x, 3);
        Assert.Equal(0f, group.alpha);
        Assert.Equal(Order(unlock) - 1, mgr.mask.GetComponent<Canvas>().sortingOrder);
        Assert.Equal(unlock.m_go.transform.GetSiblingIndex() - 1, mgr.mask.transform.GetSiblingIndex());
        EngineLoop.RunFor(0.4f);
        Assert.Equal(1f, unlock.m_go.transform.localScale.x, 3);
        Assert.Equal(1f, group.alpha, 3);

        // Close starts the out-tween. The button stops responding and the panel stays registered,
        // while the mask moves straight back under the search panel.
        mgr.Close<UnlockPanel>();
        Assert.False(unlock.m_panel.UnlockBtn.interactable);
        Assert.Same(unlock, mgr.Get<UnlockPanel>());
        Assert.Equal(Order(search) - 1, mgr.mask.GetComponent<Canvas>().sortingOrder);
        Assert.Equal(search.m_go.transform.GetSiblingIndex() - 1, mgr.mask.transform.GetSiblingIndex());
        // Halfway through, the panel is partly shrunk and faded. After 0.4 seconds in all, it is
        // destroyed and unregistered.
        EngineLoop.RunFor(0.2f);
        Assert.True(unlock.m_go.transform.localScale.x < 1f && group.alpha < 1f);
        EngineLoop.RunFor(0.2f);
        Assert.True(mgr.Get<UnlockPanel>() == null && unlock.m_go == null);
        // Only the search panel remains masked. The callback never ran, because the popup closed
        // without paying.
        Assert.Same(search, Assert.Single(mgr.maskUIs));
        Assert.Equal(Order(search) - 1, mgr.mask.GetComponent<Canvas>().sortingOrder);
        Assert.False(paid);

        // Closing the mask for the last masked panel destroys the mask after a step.
        mgr.CloseMask(search);
        EngineLoop.Step(0.02f);
        Assert.Null(mgr.mask);
        Assert.Empty(mgr.maskUIs);

        // A new mask image fades to alpha 0.52 within 0.6 seconds, fades back to 0 on close, and
        // then the mask is destroyed.
        UnlockPanel.ShowUnlock(eUnlockType.PrisonRoom, 1, null);
        var image = mgr.mask.GetComponentInChildren<Image>();
        EngineLoop.RunFor(0.6f);
        Assert.Equal(0.52f, image.color.a, 3);
        mgr.Close<UnlockPanel>();
        EngineLoop.RunFor(0.4f);
        Assert.Equal(0f, image.color.a, 3);
        Assert.Null(mgr.mask);
    }

    [Fact]
    public void SearchPanelShowsResultOnUAndItsButtonClosesIt()
    {
        InitGame();
        var search = Mgr.uiMgr.Add<SearchPanel>();
        // The result stays hidden at first while the normal animation plays.
        Assert.False(search.m_panel.resultGo.activeSelf);
        Assert.True(search.m_panel.normalAnim.IsPlaying(People.ManEvent));
        // A press at (100, 100) held while moving to (130, 80) gives a drag of (30, -20), which
        // becomes the image root's local position.
        Input.SimulateMousePosition(new Vector3(100, 100, 0));
        Input.SimulateMouseButtonDown(0);
        EngineLoop.Step(0.02f);
        Input.SimulateKeyHeld(KeyCode.Mouse0, true);
        Input.SimulateMousePosition(new Vector3(130, 80, 0));
        EngineLoop.Step(0.02f);
        Assert.Equal(new Vector3(30, -20, 0), search.m_panel.CameraTextureRootImg.transform.localPosition);

        Input.SimulateKeyDown(KeyCode.U);
        EngineLoop.Step(0.02f);
        Assert.True(search.m_panel.resultGo.activeSelf);
        // Confirm closes and destroys the panel and removes its OnUpdate from the shared update
        // list.
        search.m_panel.confirmBtn.onClick.Invoke();
        EngineLoop.Step(0.02f);
        Assert.Null(Mgr.uiMgr.Get<SearchPanel>());
        Assert.True(search.m_go == null);
        Assert.DoesNotContain(search.OnUpdate, SupportBehavior.inst.m_onUpdate);
    }

    [Fact]
    public void BubbleFollowsItsHeadThenLeaves()
    {
        InitGame();
        // A camera tagged MainCamera is needed because the bubble position goes through
        // Camera.main.
        var cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var main = Mgr.uiMgr.Add<MainPanel>();
        var layer = main.m_panel.bubbleTxt.transform.parent;
        EvtDispatcher.Trigger(Events.OnTalkBubble, "我饿了", new Vector3(1, 2, 10), 1f);
        // The layer already holds the bubbleTxt template, so the new bubble is child 1.
        Assert.Equal(2, layer.childCount);
        var bubble = layer.GetChild(1).GetComponent<BubbleCom>();
        Assert.True(bubble.gameObject.activeInHierarchy);
        Assert.Equal("我饿了", bubble.bubbleTxt.text);
        var uiCam = Mgr.uiMgr.GetUICam();
        // Projects the head's world point to the screen with the main camera, then back into the
        // world with the UI camera.
        Vector3 Expected() => uiCam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(new Vector3(1, 2, 10)));
        Assert.Equal(Expected(), bubble.transform.position);
        var before = bubble.transform.position;
        // Moving the camera changes the projection, and the bubble follows within one step.
        cam.transform.position = new Vector3(3, 0, 0);
        EngineLoop.Step(0.02f);
        Assert.NotEqual(before, bubble.transform.position);
        Assert.Equal(Expected(), bubble.transform.position);
        EngineLoop.RunFor(0.1f);
        Assert.Equal(ContentSizeFitter.FitMode.PreferredSize, bubble.sizeFitter.horizontalFit);
        // By 1.1 seconds after the event, the bubble is destroyed and only the template is left.
        EngineLoop.RunFor(1f);
        Assert.True(bubble == null);
        Assert.Equal(1, layer.childCount);
    }

    private static UGUIProgressBarCom Bar(eProgressDirection dir, float smooth)
    {
        // Each line gives an object path, its components after ':', and field assignments after
        // '|', separated by ';'. fg and numberTxt point at child objects by path.
        var go = Build("bar : RectTransform UGUIProgressBarCom | UGUIProgressBarCom.fg=bar/FG; UGUIProgressBarCom.numberTxt=bar/Num; "
            + "UGUIProgressBarCom.smooth=" + smooth + "; UGUIProgressBarCom.directionType=" + dir + "\n"
            + "bar/FG : RectTransform Image | RectTransform.sizeDelta=200,40; Image.color=1,0,0\nbar/Num : RectTransform Text");
        EngineLoop.Step(0.02f);
        return go.GetComponent<UGUIProgressBarCom>();
    }

    [Fact]
    public void ProgressBarsFollowTheirDirectionAndAnimType()
    {
        GameHarness.Reset();
        // Directions 0 to 3 anchor the bar at left, right, top and bottom.
        var pivots = new[] { new Vector2(0, 0.5f), new Vector2(1, 0.5f), new Vector2(0.5f, 1), new Vector2(0.5f, 0) };
        for (int d = 0; d < 4; d++)
        {
            var bar = Bar((eProgressDirection)d, 0);
            Assert.Equal(pivots[d], bar.fg.rectTransform.pivot);
            // 0.456 is rounded to 0.46 before sizing. That gives a width of 200 × 0.46 = 92 for
            // horizontal bars and a height of 40 × 0.46 = 18.4 for vertical ones.
            bar.SetProgress(0.456f, eUGUIProgressBarAnimType.Immediately, "5/10");
            Assert.Equal(d < 2 ? new Vector2(92, 40) : new Vector2(200, 18.4f), bar.fg.rectTransform.sizeDelta);
            Assert.Equal(0.46f, bar.currentProgress);
            Assert.Equal("5/10", bar.numberTxt.text);
            // The bar's color changes right after SetProgress and returns to the red set in the
            // description within 0.8 seconds.
            Assert.NotEqual(Color.red, bar.fg.color);
            EngineLoop.RunFor(0.8f);
            Assert.Equal(Color.red, bar.fg.color);
        }

        var lerp = Bar(eProgressDirection.Horizontal_LeftToRight, 0.5f);
        // With no text argument, the number label is hidden.
        lerp.SetProgress(0.5f, eUGUIProgressBarAnimType.Immediately);
        Assert.False(lerp.numberTxt.gameObject.activeSelf);
        // A target of 2 is clamped to 1. With smooth 0.5, one step moves the width from 100 to
        // 150, half the remaining gap, and it ends exactly at 200.
        lerp.SetProgress(2f, eUGUIProgressBarAnimType.Lerp);
        Assert.Equal(1f, lerp.targetProgress);
        EngineLoop.Step(0.02f);
        Assert.Equal(150f, lerp.fg.rectTransform.sizeDelta.x);
        EngineLoop.RunFor(0.1f);
        Assert.Equal(200f, lerp.fg.rectTransform.sizeDelta.x);
        Assert.Equal(1f, lerp.currentProgress);

        var anim = Bar(eProgressDirection.Vertical_BottomToTop, 2f);
        // In Anim mode, the height falls from 40 to 38 in one step and reaches 0 within another
        // 0.5 seconds.
        anim.SetProgress(1f, eUGUIProgressBarAnimType.Immediately);
        anim.SetProgress(0f, eUGUIProgressBarAnimType.Anim);
        EngineLoop.Step(0.02f);
        Assert.Equal(38f, anim.fg.rectTransform.sizeDelta.y);
        EngineLoop.RunFor(0.5f);
        Assert.Equal(0f, anim.fg.rectTransform.sizeDelta.y);
        Assert.Equal(0f, anim.currentProgress);

        var fill = Build("fill : RectTransform Image UGUIProgressFillBarCom").GetComponent<UGUIProgressFillBarCom>();
        // The fill amount is clamped to the range 0 to 1.
        fill.SetProgress(0.3f);
        Assert.Equal(0.3f, fill.img.fillAmount);
        fill.SetProgress(1.5f);
        Assert.Equal(1f, fill.img.fillAmount);
        fill.SetProgress(-1f);
        Assert.Equal(0f, fill.img.fillAmount);
    }

    [Fact]
    public void ToggleAndTabButtonsSwitchAndCallBack()
    {
        GameHarness.Reset();
        var toggle = Build("toggle : RectTransform Image Button UIToggleCom | UIToggleCom.button=toggle/Knob; UIToggleCom.bgImg=toggle; UIToggleCom.btn=toggle; "
            + "UIToggleCom.enable=0,1,0; UIToggleCom.disable=1,0,0; UIToggleCom.enableVec=20,0,0; UIToggleCom.disableVec=-20,0,0\ntoggle/Knob : RectTransform Image")
            .GetComponent<UIToggleCom>();
        var states = new System.Collections.Generic.List<bool>();
        // Each toggle change passes its new state to the callback, recorded in order.
        toggle.toggleCallback = states.Add;
        EngineLoop.Step(0.02f);
        // A click switches to disabled. The background tweens to red over about 0.4 seconds, and
        // the knob ends at -20.
        toggle.btn.onClick.Invoke();
        EngineLoop.Step(0.02f);
        Assert.NotEqual(Color.red, toggle.bgImg.color);
        EngineLoop.RunFor(0.4f);
        Assert.Equal(Color.red, toggle.bgImg.color);
        Assert.Equal(new Vector3(-20, 0, 0), toggle.button.transform.localPosition);
        // With both arguments true, the green color and the +20 knob position are in place after
        // one step. The callback then holds false followed by true.
        toggle.SetEnable(true, true);
        EngineLoop.Step(0.02f);
        Assert.Equal(Color.green, toggle.bgImg.color);
        Assert.Equal(new Vector3(20, 0, 0), toggle.button.transform.localPosition);
        Assert.Equal(new[] { false, true }, states);

        var tab = Build("tab : RectTransform TabBtnCom | TabBtnCom.activeBtn=tab/Active; TabBtnCom.inactiveBtn=tab/Inactive\n"
            + "tab/Active : RectTransform Image Button\ntab/Inactive : RectTransform Image Button").GetComponent<TabBtnCom>();
        int clicks = 0;
        tab.clickCb = () => clicks++;
        EngineLoop.Step(0.02f);
        // Select shows the matching button and hides the other. A click on the inactive button
        // calls clickCb once.
        tab.Select(false);
        Assert.False(tab.activeBtn.gameObject.activeSelf);
        tab.inactiveBtn.onClick.Invoke();
        Assert.Equal(1, clicks);
        tab.Select(true);
        Assert.True(tab.activeBtn.gameObject.activeSelf);
        Assert.False(tab.inactiveBtn.gameObject.activeSelf);
    }

    [Fact]
    public void TextAutosizeCapsItsWidthAndDontMoveKeepsItsPlace()
    {
        GameHarness.Reset();
        var autosize = Build("label : RectTransform Text ContentSizeFitter TextAutosizeCom | Text.fontSize=20; ContentSizeFitter.horizontalFit=PreferredSize; TextAutosizeCom.maxWidth=100")
            .GetComponent<TextAutosizeCom>();
        var rect = (RectTransform)autosize.transform;
        autosize.textCom.text = "ab";
        EngineLoop.Step(0.02f);
        // At font size 20, "ab" is 20 wide. The longer string is capped at maxWidth 100 and the
        // fitter is switched to Unconstrained, so shorter text afterward keeps the width at 100.
        Assert.Equal(20f, rect.sizeDelta.x);
        autosize.textCom.text = "需改造一百二十人";
        EngineLoop.Step(0.02f);
        Assert.Equal(100f, rect.sizeDelta.x);
        Assert.Equal(ContentSizeFitter.FitMode.Unconstrained, autosize.GetComponent<ContentSizeFitter>().horizontalFit);
        autosize.textCom.text = "ab";
        EngineLoop.Step(0.02f);
        Assert.Equal(100f, rect.sizeDelta.x);

        // The pin starts at world position (5, 6, 0). After the holder moves by 100, one step puts
        // the pin back at that position.
        var holder = Build("holder : RectTransform\nholder/Pin : RectTransform UIDontMoveCom | Transform.localPosition=5,6,0");
        var pin = holder.transform.Find("Pin");
        EngineLoop.Step(0.02f);
        holder.transform.position = new Vector3(100, 0, 0);
        EngineLoop.Step(0.02f);
        Assert.Equal(new Vector3(5, 6, 0), pin.position);
    }
}
