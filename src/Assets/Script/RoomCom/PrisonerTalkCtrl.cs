/*
 * Plays a scripted exchange between two sleeping prisoners as timed speech bubbles.
 * MakePrisonerTalk creates a dedicated GameObject, adds this component, sets the pair and starts
 * the async talk. When the script ends the object destroys itself, so each conversation lives on
 * its own object.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public class PrisonerTalkCtrl : MonoBehaviour
{
    PrisonerCom prisoner1;
    PrisonerCom prisoner2;

    string[] talkAboutPrisonRoom1 = {"为啥咱的房间条件这么差啊"
                                    ,"不知道"
                                    ,"是不是管事的看不起咱啊"
                                    ,"不知道"
                                    ,"别不是我怎么得罪了管事的吧？"
                                    ,"不知道"
                                    ,"难道因为我长得丑？"
                                    ,"恩可能吧"
                                    ,"..."};

    public void SetRoomTalkPrisoners(PrisonerCom p1, PrisonerCom p2) {
        prisoner1 = p1;
        prisoner2 = p2;
        StartPrisonRoomTalk();
    }
    /// <summary>
    /// Even lines bubble over prisoner1 and odd lines over prisoner2, each shown for 3 s and
    /// awaited for 3000 ms so bubbles do not overlap. A line is skipped without waiting whenever
    /// either prisoner is not in PrisonerSleepState, so a woken pair runs through the rest at once.
    /// </summary>
    async void StartPrisonRoomTalk() {
        for(int i = 0; i < talkAboutPrisonRoom1.Length; i++) {
            if(prisoner1.GetCurrentState() is PrisonerSleepState
                && prisoner2.GetCurrentState() is PrisonerSleepState) {
                Vector3 talkAt = i % 2 == 0 ? prisoner1.transform.position : prisoner2.transform.position;
                EvtDispatcher.Trigger(Events.OnTalkBubble, talkAboutPrisonRoom1[i], talkAt, 3f);
                await Task.Delay(3000);
            }
            
        }
        Destroy(gameObject);
    }
    public static PrisonerTalkCtrl MakePrisonerTalk(PrisonerCom p1, PrisonerCom p2) {
        GameObject go = new GameObject("PrisonerTalkCtrl");
        PrisonerTalkCtrl pt = go.AddComponent<PrisonerTalkCtrl>();
        pt.SetRoomTalkPrisoners(p1, p2);
        return pt;
    }
}
