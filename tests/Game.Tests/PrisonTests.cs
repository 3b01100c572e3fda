/*
 * Runs the prison in the city scene. StartWithPrisoners writes prisoners into a fresh save,
 * restarts the city on that save and waits until every prisoner lies in bed. Tests then trigger
 * prison actions by SendMessage and follow the prisoners through torture, release, dining and talk
 * bubbles, checking scene objects found by path.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PrisonTests
{
    private static PrisonerCom[] StartWithPrisoners(int count)
    {
        // The first start creates the save to edit. The second start, with keepSave, loads the
        // edited city so the prisoners spawn.
        GameHarness.StartCity();
        var city = DataStatic.player.GetLastCityModel();
        if (count > 2)
        {
            // With more than two prisoners, the second room is unlocked and these object levels
            // are set to 0, so every prisoner can reach a bed as Asleep requires.
            city.GetPrisonRoomById(1).SetUnlock(true);
            city.GetPrisonRoomById(0).GetObjLvs()[2] = 0;
            city.GetPrisonRoomById(1).GetObjLvs()[0] = 0;
            city.GetPrisonRoomById(1).GetObjLvs()[1] = 0;
            city.GetPrisonRoomById(1).GetObjLvs()[2] = 0;
        }
        for (int i = 0; i < count; i++)
        {
            // Prisoner i goes to room i / 3, slot i % 3, alternating thief1 and thief2. For
            // example, i = 4 is room 1, slot 1, thief1.
            DataStatic.player.AddPrisonerInfo(PrisonerInfo.GetPrisonerInfo(i / 3, i % 3, true, "prisoner1", "thief" + (i % 2 + 1)));
        }
        var cityCom = GameHarness.StartCity(keepSave: true);
        var prisoners = cityCom.prison.peoples.Cast<PrisonerCom>().ToArray();
        Assert.Equal(count, prisoners.Length);
        Assert.True(EngineLoop.RunUntil(() => prisoners.All(Asleep), 5f), "prisoners did not lie down");
        return prisoners;
    }

    /// <summary>
    /// Needs the sleep state, the bed pointing back at this prisoner, and a position within 0.01 of
    /// the lie-down point.
    /// </summary>
    private static bool Asleep(PrisonerCom p) => p.GetCurrentState() is PrisonerSleepState && p.bed.people == p
        && Vector3.Distance(p.transform.position, p.bed.GetLiedownPos()) < 0.01f;

    private static void Send(string obj, string method) => GameObject.Find(obj).SendMessage(method);

    private static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    [Fact]
    public void PrisonLifeTorturesReleasesAndFeeds()
    {
        var p = StartWithPrisoners(2);
        var top = Mgr.uiMgr.Get<TopPanel>();
        int request = DataStatic.player.GetLastCityMaxReleasePrisonerRequestNum();
        Assert.Equal("需改造" + request + "人", top.m_panel.PrisonerTargetTxt.text);
        int released = 0;
        EvtDispatcher.AddListener(Events.OnReleasePrisoner, a => released = (int)a[0]);

        Send("Prison", "AllPrisonerGoToTorture");
        var ass = Find<TortureCom>("Prison/TortureRoom/Ass");
        var chili = Find<TortureCom>("Prison/TortureRoom/Chili");
        // Prisoners fill the tortures in order: the first goes to Ass and the second to Chili.
        Assert.Same(p[0], ass.people);
        Assert.Same(p[1], chili.people);
        Assert.True(EngineLoop.RunUntil(() => ass.isTorturing && chili.isTorturing, 5f));
        EngineLoop.RunFor(1f);
        Assert.Equal(ass.prisonerAnimPos[0].position, p[0].transform.position);
        Assert.True(p[0].anim.IsPlaying("Torture0"));

        // On release the first prisoner's object is destroyed, while its C# reference still reads
        // the model with civi value 100. The released one reappears near Prison/Out with the same
        // mesh and then leaves. The count and the target text each change by one.
        Assert.True(EngineLoop.RunUntil(() => released == 1, 40f), "not released");
        Assert.True(p[0] == null);
        Assert.Equal(100, p[0].model.GetCiviValue());
        Assert.Equal(1, DataStatic.player.GetLastCityCurrentReleasePrisonerNum());
        Assert.Single(DataStatic.player.GetLastCityModel().info.prisoners);
        Assert.Equal("需改造" + (request - 1) + "人", top.m_panel.PrisonerTargetTxt.text);
        var outPos = GameObject.Find("Prison/Out").transform.position;
        var freed = Object.FindObjectsOfType<PlaintiffCom>().Single(x => Vector3.Distance(x.transform.position, outPos) < 1f);
        Assert.Equal("thief1", freed.GetCurrentMesh());
        Assert.True(EngineLoop.RunUntil(() => freed == null, 10f), "released one did not leave");
        Assert.True(EngineLoop.RunUntil(() => Asleep(p[1]), 20f), "chili one not back in bed");
        Assert.Null(ass.people);

        // The remaining prisoner queues, eats with a bowl parented to its left hand, and has no
        // bowl once back in bed.
        Send("Prison", "AllPrisonerGoToDining");
        var queue = Find<QueueCom>("Prison/DiningHall/Queue");
        Assert.Same(p[1], queue.peoples.Single());
        Assert.True(EngineLoop.RunUntil(() => p[1].anim.IsPlaying(Prisoner.Eat), 20f), "did not eat");
        Assert.Equal("Bowl(Clone)", p[1].bowl.name);
        Assert.Same(p[1].leftHand, p[1].bowl.transform.parent);
        Assert.True(EngineLoop.RunUntil(() => Asleep(p[1]), 40f), "eater not back in bed");
        Assert.Null(p[1].bowl);

        // Restarting on the save keeps one prisoner and the release count.
        var again = GameHarness.StartCity(keepSave: true);
        Assert.Single(again.prison.peoples);
        Assert.Equal(1, DataStatic.player.GetLastCityCurrentReleasePrisonerNum());
    }

    [Fact]
    public void TalkAboutTheRoomAndBetweenTwoPrisonersShowsBubbles()
    {
        var p = StartWithPrisoners(2);
        var layer = GameObject.Find("MainPanel/Root/FloatLayer").transform;
        string[] bad = { "这破房子，唉", "老子住的跟猪圈一样", "我住的基本就是最差的" };
        // Within 31 s a second float layer child appears holding one of the three complaints, and
        // it is removed after about 5 s.
        Assert.True(EngineLoop.RunUntil(() => layer.childCount == 2, 31f), "no talk in 30 s");
        var bubble = layer.GetChild(1).GetComponent<BubbleCom>();
        Assert.Equal("TalkContainer(Clone)", bubble.name);
        Assert.True(bubble.gameObject.activeInHierarchy);
        Assert.Contains(bubble.bubbleTxt.text, bad);
        EngineLoop.RunFor(5.1f);
        Assert.True(bubble == null);

        Find<PrisonRoomCom>("Prison/PrisonRoom1").StartTalkBetweenTwoPrisoners();
        var first = layer.GetChild(1).GetComponent<BubbleCom>();
        Assert.Equal("为啥咱的房间条件这么差啊", first.bubbleTxt.text);
        // The reply appears, timed in real time, after the first bubble is gone, at another
        // prisoner's position. The call on PrisonRoom2 only has to complete.
        EngineLoop.RunRealtime(3.5f);
        Assert.True(first == null);
        var second = layer.GetChild(layer.childCount - 1).GetComponent<BubbleCom>();
        Assert.Equal("不知道", second.bubbleTxt.text);
        Assert.NotEqual(first.realPos, second.realPos);
        Assert.Contains(second.realPos, p.Select(x => x.transform.position));
        Find<PrisonRoomCom>("Prison/PrisonRoom2").StartTalkBetweenTwoPrisoners();
    }

    [Fact]
    public void SixPrisonersShareFiveTorturesAndFourChairs()
    {
        var p = StartWithPrisoners(6);
        Send("Prison", "AllPrisonerGoToTorture");
        var tortures = Find<TortureRoomCom>("Prison/TortureRoom").unlockableObjs.Cast<TortureCom>().ToArray();
        // With five tortures, the first five prisoners take them in order and the sixth stays in
        // bed.
        Assert.Equal(p.Take(5), tortures.Select(t => (PrisonerCom)t.people));
        Assert.True(Asleep(p[5]));
        // -50 leaves 0 and 99 then gives 99, a value the sixth prisoner keeps while sleeping
        // through the tortures.
        p[5].AddCiviValue(-50);
        Assert.Equal(0, p[5].model.GetCiviValue());
        p[5].AddCiviValue(99);
        Assert.Equal(99, p[5].model.GetCiviValue());

        var plane = GameObject.Find("Prison/TortureRoom/WaterPlane/Plane").transform;
        // While the tortures run, the water plane rises, the effects play, and p[3] is parented to
        // the mill stone. All of this reverses once they end.
        Assert.True(EngineLoop.RunUntil(() => plane.localPosition.y > 0.59f, 12f), "water did not rise");
        Assert.True(Find<ParticleSystem>("Prison/TortureRoom/Chili/Smoke").isPlaying);
        Assert.Equal("Pepper(Clone)", p[1].rightHand.GetChild(p[1].rightHand.childCount - 1).name);
        Assert.Same(GameObject.Find("Prison/TortureRoom/Miling/Stone").transform, p[3].transform.parent);
        Assert.True(Find<ParticleSystem>("Prison/TortureRoom/Water/WaterEff").isPlaying);
        Assert.True(Find<AnimCom>("Prison/TortureRoom/Water/Guard").IsPlaying(Soldier.Punishment3));
        Assert.True(Find<Animator>("Prison/TortureRoom/Ass/Env").GetCurrentAnimatorStateInfo(0).IsName("Play"));

        Assert.True(EngineLoop.RunUntil(() => p[0] == null && p.Skip(1).All(Asleep), 40f), "not all back");
        Assert.Equal(99, p[5].model.GetCiviValue());
        Assert.True(Find<Animator>("Prison/TortureRoom/Ass/Env").GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Assert.False(Find<ParticleSystem>("Prison/TortureRoom/Water/WaterEff").isPlaying);
        Assert.True(EngineLoop.RunUntil(() => plane.localPosition.y < -0.59f, 8f), "water did not fall");
        Assert.NotSame(GameObject.Find("Prison/TortureRoom/Miling/Stone").transform, p[3].transform.parent);

        Send("Prison", "AllPrisonerGoToDining");
        // Four chairs take p[1] to p[4], compared by instance id because the order of found chairs
        // is not fixed. p[5] stays in bed, and every chair is free afterwards.
        var chairs = Object.FindObjectsOfType<ChairCom>();
        Assert.Equal(p.Skip(1).Take(4).OrderBy(x => x.GetInstanceID()), chairs.Select(c => (PrisonerCom)c.people).OrderBy(x => x.GetInstanceID()));
        Assert.True(Asleep(p[5]));
        Assert.True(EngineLoop.RunUntil(() => p.Skip(1).All(Asleep), 80f), "not all back from dining");
        Assert.All(chairs, c => Assert.False(c.IsOccupied()));

        // With its smoke effect removed, a second chili torture still runs. The table pepper hides
        // while p[2] holds its copy and shows again once the seat is empty.
        var chili = Find<ChiliTortureCom>("Prison/TortureRoom/Chili");
        var pepper = chili.chiliGos[0];
        chili.smokeEff = null;
        Send("Prison", "AllPrisonerGoToTorture");
        Assert.True(EngineLoop.RunUntil(() => chili.isTorturing, 5f));
        EngineLoop.RunFor(1f);
        Assert.False(pepper.activeSelf);
        Assert.Equal("Pepper(Clone)", p[2].rightHand.GetChild(p[2].rightHand.childCount - 1).name);
        Assert.True(EngineLoop.RunUntil(() => chili.people == null && pepper.activeSelf, 30f), "second chili torture did not end");
    }
}
