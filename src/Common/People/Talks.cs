/*
 * Static table of speech-bubble lines for each eTalkType, with three lines each for good and bad
 * dining hall, torture room and prison room. GetTalk fills the table on first use and returns a
 * random line from it. ShowTalkAt sends that line, a world position and a duration as an
 * OnTalkBubble event for any listener.
 */
using System.Collections.Generic;
using UnityEngine;

public class Talks
{
    public static Dictionary<eTalkType, List<string>> talkDics = new Dictionary<eTalkType, List<string>>();
    /// <summary>
    /// Lets GetTalk run Init only on first use.
    /// </summary>
    public static bool inited = false;

    public static void Init()
    {
        // Dictionary.Add throws on a duplicate key, so Init has to run only once.
        talkDics.Add(eTalkType.BadDiningHall, new List<string>() {
        "这食堂太差了",
        "第一次吃这么难吃的饭",
        "来到这一点胃口都没"
        });
        talkDics.Add(eTalkType.BadTortureRoom, new List<string>() {
        "这刑具，毛毛雨啦",
        "跟挠痒痒一样，哼",
        "完全没感觉的"
        });
        talkDics.Add(eTalkType.BadPrisonRoom, new List<string>() {
        "这破房子，唉",
        "老子住的跟猪圈一样",
        "我住的基本就是最差的"
        });
        talkDics.Add(eTalkType.GoodDiningHall, new List<string> {
        "这食堂太赞了",
        "这饭菜，爆赞",
        "味道好极啦"
        });
        talkDics.Add(eTalkType.GoodTortureRoom, new List<string> {
        "满级刑具，疼疼疼",
        "太可怕了又要受刑",
        "这刑具比之前狠多了"
        });
        talkDics.Add(eTalkType.GoodPrisonRoom, new List<string> {
        "这房子比我家还好",
        "这住宿条件不错",
        "屋里都是高级货，好舒服！"
        });
        inited = true;
    }

    public static string GetTalk(eTalkType talkType)
    {
        if (!inited) Init();
        // An eTalkType with no entry makes the indexer throw KeyNotFoundException.
        return RandomUtils.GetRand(talkDics[talkType]);
    }

    public static void ShowTalkAt(Vector3 pos, eTalkType type, float sec)
    {
        var talk = GetTalk(type);
        EvtDispatcher.Trigger(Events.OnTalkBubble, talk, pos, sec);
    }
}
