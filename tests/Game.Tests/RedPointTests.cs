/*
 * Exercises the red-point tree in RedPointHandler. Receivers register on slash-separated paths,
 * TriggerRed sets a mark on a path, and the tests check how marks spread to parent paths, survive
 * panel rebuilds and restarts, and behave on unknown paths. ClearHandler empties the handler's
 * static node dictionary and resets its rinfo field through reflection. It must run before any
 * Regist or TriggerRed so that nodes left by an earlier test don't leak in. StartScene calls
 * ClearHandler first, then loads the test scene and waits for its points to register.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RedPointTests
{
    /// <summary>
    /// Stores the last type pushed through SetRed, so a test can read what a registered node
    /// currently shows.
    /// </summary>
    private class Reciever : IRedPointNodeReciever
    {
        public eRedPointType type = eRedPointType.None;

        public void SetRed(eRedPointType t)
        {
            type = t;
        }
    }

    private static void ClearHandler()
    {
        // Both fields are private statics, so they need NonPublic | Static, and GetValue and
        // SetValue take a null instance.
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
        ((IDictionary)typeof(RedPointHandler).GetField("nodeDic", flags).GetValue(null)).Clear();
        typeof(RedPointHandler).GetField("rinfo", flags).SetValue(null, null);
    }

    private static void StartScene(bool keepSave)
    {
        ClearHandler();
        GameHarness.Start("RedPointTest", keepSave);
        // Polls for up to 10 seconds. If Find still returns null, the ?. chain yields null, the
        // comparison fails and polling goes on until the Normal point reports Equip as its parent.
        Assert.True(EngineLoop.RunUntil(() => GameObject.Find("Canvas/testPnl/Normal")?.GetComponent<RedPointTestCom>().parent == eRedPointPath.Equip, 10f), "points not registered");
    }

    private static bool Marked(string panel, string point)
    {
        // A point counts as marked when a child named "red" exists under it in the panel
        // hierarchy.
        return GameObject.Find("Canvas/" + panel + "/" + point + "/red") != null;
    }

    [Fact]
    public void TestSceneTogglesPointsKeepsThemAcrossPanelsAndStarts()
    {
        StartScene(false);
        Assert.False(Marked("testPnl", "Equip"));
        // Clicking ID marks ID and both ancestors, Normal and Equip, which shows that a mark
        // climbs the path.
        GameObject.Find("Canvas/testPnl/ID").GetComponent<Button>().onClick.Invoke();
        Assert.True(Marked("testPnl", "ID") && Marked("testPnl", "Normal") && Marked("testPnl", "Equip"));

        // Q removes the panel and N builds a clone, whose ID and Equip points must come back
        // marked from handler state.
        Input.SimulateKeyDown(KeyCode.Q);
        EngineLoop.Step(0.02f);
        Assert.Null(GameObject.Find("Canvas/testPnl"));
        Input.SimulateKeyDown(KeyCode.N);
        EngineLoop.Step(0.02f);
        Assert.True(Marked("testPnl(Clone)", "ID") && Marked("testPnl(Clone)", "Equip"));
        // A second click on ID clears it, and Equip clears with it because nothing else under
        // Equip is marked.
        GameObject.Find("Canvas/testPnl(Clone)/ID").GetComponent<Button>().onClick.Invoke();
        Assert.False(Marked("testPnl(Clone)", "ID") || Marked("testPnl(Clone)", "Equip"));
        // Marks Normal before restarting. The restart with the kept save must show Normal and
        // Equip marked and ID clear.
        GameObject.Find("Canvas/testPnl(Clone)/Normal").GetComponent<Button>().onClick.Invoke();

        StartScene(true);
        Assert.True(Marked("testPnl", "Normal") && Marked("testPnl", "Equip"));
        Assert.False(Marked("testPnl", "ID"));
        Assert.True(RedPointHandler.IsNodeRed(eRedPointPath.Equip));
    }

    [Fact]
    public void ParentStaysRedWhileAnyChildOrItselfIs()
    {
        GameHarness.InitManagers();
        ClearHandler();
        var equip = new Reciever();
        RedPointHandler.Regist(eRedPointPath.Equip, equip);
        RedPointHandler.TriggerRed(eRedPointPath.Equip_Normal_ID, eRedPointType.Red);
        // String paths and enum paths name the same nodes, so "Equip/Rare" is a second child of
        // Equip.
        RedPointHandler.TriggerRed("Equip/Rare", eRedPointType.New);
        Assert.Equal(eRedPointType.New, equip.type);
        Assert.True(RedPointHandler.IsNodeRed(eRedPointPath.Equip_Normal));

        // Clearing ID leaves Normal clear, but Equip stays red through the Rare child.
        RedPointHandler.TriggerRed(eRedPointPath.Equip_Normal_ID, eRedPointType.None);
        Assert.False(RedPointHandler.IsNodeRed(eRedPointPath.Equip_Normal));
        Assert.True(RedPointHandler.IsNodeRed(eRedPointPath.Equip));
        RedPointHandler.TriggerRed("Equip/Rare", eRedPointType.None);
        Assert.Equal(eRedPointType.None, equip.type);

        // Equip marked on itself keeps Red after its child Normal is cleared. Later, Equip cleared
        // on itself keeps Red while Normal is still marked. Only when both are clear does the
        // receiver show None.
        RedPointHandler.TriggerRed(eRedPointPath.Equip, eRedPointType.Red);
        RedPointHandler.TriggerRed(eRedPointPath.Equip_Normal, eRedPointType.Red);
        RedPointHandler.TriggerRed(eRedPointPath.Equip_Normal, eRedPointType.None);
        Assert.Equal(eRedPointType.Red, equip.type);
        RedPointHandler.TriggerRed(eRedPointPath.Equip_Normal, eRedPointType.Red);
        RedPointHandler.TriggerRed(eRedPointPath.Equip, eRedPointType.None);
        Assert.Equal(eRedPointType.Red, equip.type);
        RedPointHandler.TriggerRed(eRedPointPath.Equip_Normal, eRedPointType.None);
        Assert.Equal(eRedPointType.None, equip.type);
    }

    [Fact]
    public void UnregisteredPathsAreNotRedUntilTriggeredAndLaterRecieversCatchUp()
    {
        GameHarness.InitManagers();
        ClearHandler();
        // Collects error-level log messages so the test can check that exactly one error is
        // logged.
        var errors = new List<string>();
        Application.LogCallback log = (text, stack, type) =>
        {
            if (type == LogType.Error)
            {
                errors.Add(text);
            }
        };
        Application.logMessageReceived += log;
        try
        {
            // Neither a path never seen nor the empty path counts as red.
            Assert.False(RedPointHandler.IsNodeRed("Bag/Item"));
            Assert.False(RedPointHandler.IsNodeRed(""));
            // Triggering a path nobody registered still marks its parent "Bag".
            RedPointHandler.TriggerRed("Bag/Item", eRedPointType.Red);
            Assert.True(RedPointHandler.IsNodeRed("Bag"));

            var item = new Reciever();
            // A receiver registered after the trigger receives the Red state at once, from the
            // mark already stored.
            RedPointHandler.Regist("Bag/Item", item);
            Assert.Equal(eRedPointType.Red, item.type);
            // The parent path is the registered path with its last segment removed.
            Assert.Equal("Bag", RedPointHandler.GetParentPath(item));

            RedPointHandler.UnRegister("Bag/Item");
            Assert.Equal("", RedPointHandler.GetPath(item));
            // Across the whole sequence, exactly one error with this text is logged.
            Assert.Equal(new[] { "Not right path!" }, errors);
            // Marking and then clearing the sibling Other leaves Bag red, because Bag/Item still
            // holds its Red mark.
            RedPointHandler.TriggerRed("Bag/Other", eRedPointType.Red);
            RedPointHandler.TriggerRed("Bag/Other", eRedPointType.None);
            Assert.True(RedPointHandler.IsNodeRed("Bag"));
        }
        finally
        {
            // Unhooks the callback even when an assertion fails, so later tests don't write into
            // this list.
            Application.logMessageReceived -= log;
        }
    }
}
