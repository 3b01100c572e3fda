/*
 * Exercises helper libraries: curve paths, BigInteger and time formatting, Recorder replay, scene
 * changes, the effect pool, HoldOnTool, SDK start-up and DOTween coroutine waits. Time-dependent
 * checks advance game time through EngineLoop Step, RunFor and RunUntil instead of waiting, so the
 * timings below are simulated seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Vector3 = UnityEngine.Vector3;

public class LibraryTests
{
    /// <summary>
    /// Never reports inited, so a HoldOnTool wrapping it can only become ready through its own
    /// timer.
    /// </summary>
    private sealed class Pending : IMgr
    {
        public void Init() { }
        public bool IsInited() => false;
        public bool CanSkip() => false;
        public void Dispose() { }
    }

    private static void Near(Vector3 want, Vector3 got)
    {
        // Allows 2e-3 of error for float curve maths.
        Assert.True(Vector3.Distance(want, got) < 2e-3f, want + " != " + got);
    }

    [Fact]
    public void BezierRadarAndMathPathFollowTheirCurves()
    {
        // Start, end and control point with a 2 s duration. At 1 s, half way, the quadratic point
        // is 0.25·(0,0,0) + 0.5·(2,4,0) + 0.25·(4,0,0) = (2,2,0). At 5 s, past the duration, the
        // point stays at the end.
        var bezier = new Bezier(Vector3.zero, new Vector3(4, 0, 0), new Vector3(2, 4, 0), 2f);
        Near(new Vector3(2, 2, 0), bezier.GetPointAt(1f));
        Near(new Vector3(4, 0, 0), bezier.GetPointAt(5f));

        // Arc from (0,1,0) to (10,1,20) in 2 s, peaking at (5,6,10), with horizontal speed (10/2,
        // 20/2) = (5, 10). For y 1 GetSecAroundY gives the later time, 2 s. For a height above the
        // peak it gives -1, and GetPointAroundY gives zero.
        var radar = new Radar(new Vector3(0, 1, 0), new Vector3(10, 1, 20), 2f);
        Near(new Vector3(10, 1, 20), radar.GetPointAt(2f));
        Near(new Vector3(5, 6, 10), radar.GetVertex());
        Assert.Equal(2f, radar.GetSecAroundY(1f), 3);
        Near(new Vector3(5, 6, 10), radar.GetPointAroundZ(10f));
        Near(new Vector3(5, 9.75f, 10), radar.GetSpeedAt(0f));
        Near(new Vector3(5, 0.25f, 10), radar.GetSpeedAt(1f));
        Assert.Equal(-1f, radar.GetSecAroundY(7f));
        Assert.Equal(Vector3.zero, radar.GetPointAroundY(7f));

        MathPath path = new Radar(Vector3.zero, new Vector3(0, 0, 10), 5f);
        Assert.Equal(2.5f, path.GetCurrentPathLastSec(5f), 3);
        var logs = new List<string>();
        Application.LogCallback log = (m, s, t) => logs.Add(m);
        // A zero duration logs "Time is 0" instead of throwing. The still path keeps its vertex at
        // its start and gives zero from GetPointAroundZ.
        Application.logMessageReceived += log;
        var still = new Radar(new Vector3(1, 2, 3), new Vector3(5, 5, 5), 0f);
        Application.logMessageReceived -= log;
        Assert.Contains("Time is 0", logs);
        Near(new Vector3(1, -3, 3), still.GetPointAt(1f));
        Assert.Equal(Vector3.zero, still.GetPointAroundZ(5f));
        Assert.Equal(Vector3.zero, still.GetVertex() - new Vector3(1, 2, 3));
    }

    [Fact]
    public void NumberUtilsKeepFourDecimalsAndSplitOverflowingPowers()
    {
        // Mutifloat and DivideToFloat keep four decimals, so 1 × 0.00004 is 0 and 1/3 is 0.3333.
        // PowBigInt stays exact beyond float range, as 2^260 shows. A factor or quotient too large
        // for float throws a plain Exception with the messages checked below.
        Assert.Equal(new BigInteger(1500), new BigInteger(1000).Mutifloat(1.5f));
        Assert.Equal(BigInteger.Zero, new BigInteger(1).Mutifloat(0.00004f));
        Assert.Equal(0.3333f, new BigInteger(1).DivideToFloat(new BigInteger(3)));
        Assert.Equal(new BigInteger(1024), 2f.PowBigInt(10));
        Assert.Equal(BigInteger.Pow(2, 260), 2f.PowBigInt(260));
        Assert.Equal("float too large!", Assert.Throws<Exception>(() => BigInteger.One.Mutifloat(float.MaxValue)).Message);
        Assert.Equal("result float too large!", Assert.Throws<Exception>(() => BigInteger.Pow(10, 40).DivideToFloat(BigInteger.One)).Message);
    }

    [Fact]
    public void TimeAndShortScaleFormats()
    {
        // 90061 s is one day, one hour, one minute and one second, each shown as two digits, while
        // 5 s shows only seconds. 3725 s is 01:02:05, and with true 65.5 s adds hundredths.
        Assert.Equal("01天01小时01分01秒", TimeUtils.GetTimeStrChinese(90061f));
        Assert.Equal("05秒", TimeUtils.GetTimeStrChinese(5f));
        Assert.Equal("01:02:05", TimeUtils.GetTimeStrExact(3725f));
        Assert.Equal("01:05.50", TimeUtils.GetTimeStrExact(65.5f, true));
        var at = new DateTime(2021, 3, 4, 5, 6, 7);
        Assert.Equal("2021-03-04 05:06:07", TimeUtils.GetDateTimeStr(at));
        Assert.Equal(at, TimeUtils.GetDateTime(TimeUtils.GetDateTimeStr(at)));
        Assert.Equal(TimeSpan.FromHours(2), TimeUtils.GetTimeSub(at, at.AddHours(2)));
        // Short scale values truncate rather than round: 1599 gives 1.5 Thousand, and 1e36 stays
        // at 1000 of the Dc unit.
        Assert.Equal("999", ShortScaleString.parseDouble(999, 1, 1000, true));
        Assert.Equal("1.5 Thousand", ShortScaleString.parseDouble(1599, 1, 1000, false));
        Assert.Equal("1000Dc", ShortScaleString.parseDouble(1e36, 1, 1000, true));

        GameHarness.Reset();
        var go = new GameObject("scale");
        var example = go.AddComponent<ShortScaleExample>();
        example.inputTarget = go.AddComponent<InputField>();
        example.outputTarget = go.AddComponent<Text>();
        // After a frame the example shows its input in short scale, so -2345678 gives -2.3M.
        // Non-numeric input leaves the last output.
        example.inputTarget.text = "-2345678";
        EngineLoop.Step(0.02f);
        Assert.Equal("-2.3M", example.outputTarget.text);
        example.inputTarget.text = "abc";
        EngineLoop.Step(0.02f);
        Assert.Equal("-2.3M", example.outputTarget.text);
    }

    [Fact]
    public void RecorderReplaysTransformsAndEventsAtItsSpeed()
    {
        GameHarness.Reset();
        var root = new GameObject("root");
        var mover = new GameObject("mover");
        mover.transform.SetParent(root.transform, false);
        Text behaviour = root.AddComponent<Text>();
        EngineLoop.Step(0.02f);
        var events = new List<object>();
        EvtDispatcher.AddListener(Events.RecordEvent, a => events.Add(a[0]));
        // 25 steps of 0.02 s record 0.5 s of positions, x 1 to 25, with the event near step 10.
        // Replay at 0.5 speed takes about 1 s, so at 0.5 s x is about half way and the event has
        // fired once.
        Recorder.Record(new List<GameObject> { root });
        for (int i = 1; i <= 25; i++)
        {
            mover.transform.localPosition = new Vector3(i, 0, 0);
            if (i == 10)
            {
                Recorder.AddEvent("hit");
            }
            EngineLoop.Step(0.02f);
        }
        Recorder.StopRecord();
        mover.transform.localPosition = new Vector3(100, 0, 0);
        bool done = false;
        Recorder.ReplayRecord(0.5f, () => done = true);
        // Components on recorded objects are off during replay and back on afterwards. Replay ends
        // on the last recorded x of 25, overriding the later 100.
        Assert.False(behaviour.enabled);
        EngineLoop.RunFor(0.5f);
        Assert.False(done);
        Assert.InRange(mover.transform.localPosition.x, 11f, 14f);
        Assert.Equal(new object[] { "hit" }, events);
        Assert.True(EngineLoop.RunUntil(() => done, 1f));
        Assert.Equal(25f, mover.transform.localPosition.x);
        Assert.True(behaviour.enabled);
        Assert.Single(events);
        Recorder.ClearAllRecords();
    }

    [Fact]
    public void SceneStaticChangesSceneAfterTheMinimumTime()
    {
        GameHarness.InitManagers();
        UnityEngine.SceneManagement.SceneManager.RegisterScene("LibraryTestScene", () => new GameObject("LibraryTestRoot"));
        var old = new GameObject("old");
        bool done = false;
        // ChangeTo builds the new scene and destroys old objects by 1.9 s, but reports done only
        // between 1.9 and 2.1 s.
        SceneStatic.ChangeTo("LibraryTestScene", () => done = true);
        EngineLoop.RunFor(1.9f);
        Assert.False(done);
        Assert.NotNull(GameObject.Find("LibraryTestRoot"));
        Assert.True(old == null);
        Assert.True(EngineLoop.RunUntil(() => done, 0.2f));

        var progress = new List<float>();
        bool finished = false;
        // With a 1 s minimum, progress at 0.5 s sits near half, never decreases, and is exactly 1
        // when finished fires. IsLoadingScene is true until then.
        Mgr.sceneMgr.ChangeScene("LibraryTestScene", progress.Add, () => finished = true, 1f);
        EngineLoop.RunFor(0.5f);
        Assert.True(Mgr.sceneMgr.IsLoadingScene());
        Assert.InRange(progress[progress.Count - 1], 0.4f, 0.55f);
        Assert.True(EngineLoop.RunUntil(() => finished, 0.6f));
        Assert.False(Mgr.sceneMgr.IsLoadingScene());
        Assert.Equal(1f, progress[progress.Count - 1]);
        for (int i = 1; i < progress.Count; i++)
        {
            Assert.True(progress[i] >= progress[i - 1]);
        }
    }

    [Fact]
    public void EffectsGoBackToThePoolAndHoldOnToolWaits()
    {
        GameHarness.InitManagers();
        // Auto-destroy after 1 s deactivates the effect into the pool between 0.9 and 1.1 s. The
        // next create reuses that object, and a create while it is in use gets a new one.
        // DestroyEffect deactivates pooled effects but destroys a foreign object on the next
        // frame. An unknown name gives null.
        GameObject smoke = Mgr.effectMgr.CreateEffect(Effects.SMOKE_EFF, new Vector3(1, 2, 3), true, 1f);
        Assert.True(smoke.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), smoke.transform.position);
        EngineLoop.RunFor(0.9f);
        Assert.True(smoke.activeSelf);
        EngineLoop.RunFor(0.2f);
        Assert.False(smoke.activeSelf);
        Assert.Same(smoke, Mgr.effectMgr.CreateEffect(Effects.SMOKE_EFF, Vector3.one, false));
        Assert.True(smoke.activeSelf);
        Assert.NotSame(smoke, Mgr.effectMgr.CreateEffect(Effects.SMOKE_EFF, Vector3.one, false));
        Mgr.effectMgr.DestroyEffect(smoke);
        Assert.False(smoke.activeSelf);
        Assert.Null(Mgr.effectMgr.CreateEffect("nosuch", Vector3.one, true));
        var stranger = new GameObject("stranger");
        Mgr.effectMgr.DestroyEffect(stranger);
        EngineLoop.Step(0.02f);
        Assert.True(stranger == null);

        // HoldOnTool reports inited once its 0.5 s have passed, although the wrapped manager never
        // does. It reports inited at once for a manager that is already inited.
        var hold = new HoldOnTool(0.5f, new Pending());
        hold.Init();
        EngineLoop.RunFor(0.4f);
        Assert.False(hold.IsInited());
        EngineLoop.RunFor(0.2f);
        Assert.True(hold.IsInited());
        Assert.True(new HoldOnTool(5f, Mgr.cacheMgr).IsInited());
    }

    [Fact]
    public void OhayooSdkInitReachesItsInitCallbackFromS0()
    {
        var logs = new List<string>();
        Application.LogCallback log = (m, s, t) => logs.Add(m);
        Application.logMessageReceived += log;
        try
        {
            GameHarness.Start("S0");
            Assert.True(EngineLoop.RunUntil(() => logs.Contains("LightGameSdk init success"), 5f));
        }
        finally
        {
            Application.logMessageReceived -= log;
        }
        Assert.Contains("Init Light Game SDK", logs);
        var config = ByteDance.Union.LightGameSDK.Config;
        Assert.Equal(("idletownhall", "jrtt", true), (config.appName, config.channel, config.debug));
        Assert.Equal(new[] { "YOUR_CT_APP_ID", "YOUR_CT_APP_KEY" }, config.oneKeyLogin.settings["CT"]);
        Assert.True(ByteDance.Union.LightGameSdkHelper.LightGameSDK.IsInitialized);
    }

    private static IEnumerator Waits(Tween t, List<string> log)
    {
        yield return new DOTweenCYInstruction.WaitForStart(t);
        log.Add("start " + Time.time.ToString("0.00"));
        yield return new DOTweenCYInstruction.WaitForPosition(t, 0.3f);
        log.Add("position " + Time.time.ToString("0.00"));
        yield return new DOTweenCYInstruction.WaitForElapsedLoops(t, 2);
        log.Add("loops " + Time.time.ToString("0.00"));
        yield return new DOTweenCYInstruction.WaitForCompletion(t);
        log.Add("complete " + Time.time.ToString("0.00"));
        yield return new DOTweenCYInstruction.WaitForRewind(t);
        log.Add("rewind");
        yield return new DOTweenCYInstruction.WaitForKill(t);
        log.Add("kill");
    }

    [Fact]
    public void DOTweenWaitsHoldACoroutineUntilTheTweenGetsThere()
    {
        GameHarness.Reset();
        var go = new GameObject("tweened");
        var host = go.AddComponent<Text>();
        // 0.2 s delay and three 0.5 s loops, kept after completion so Rewind and Kill still apply.
        // Each wait resumes one 0.02 s frame after its point: start 0.2 → 0.22, position 0.3 →
        // 0.52, two loops 1.2 → 1.22, completion 1.7 → 1.72.
        Tween t = go.transform.DOMove(new Vector3(10, 0, 0), 0.5f).SetLoops(3).SetDelay(0.2f).SetAutoKill(false);
        var log = new List<string>();
        host.StartCoroutine(Waits(t, log));
        EngineLoop.RunFor(2f);
        Assert.Equal(new[] { "start 0.22", "position 0.52", "loops 1.22", "complete 1.72" }, log);
        t.Rewind();
        EngineLoop.Step(0.02f);
        Assert.Equal("rewind", log[4]);
        // A count of five shows the rewind wait resumed once and the kill wait had not yet.
        Assert.Equal(5, log.Count);
        t.Kill();
        EngineLoop.Step(0.02f);
        Assert.Equal("kill", log[5]);
    }
}
