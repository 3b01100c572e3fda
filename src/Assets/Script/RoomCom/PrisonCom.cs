/*
 * Top-level prison controller. SetModel hands each prison room and torture room the model at the
 * same index, and the dining hall its own model, so the model lists must be at least as long as
 * the scene lists. AddPeople places a newcomer in the first unlocked room with a free bed and
 * starts an enter-and-change-clothes task. RemovePeople releases whatever bed or torture station
 * holds a prisoner. Bulk orders send listed prisoners to torture or to the dining hall, and Update
 * picks a random qualifying room every 30 seconds to make a comment about its level.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrisonCom : MonoBehaviour
{
    public Transform enterPos, outPos;
    public PrisonModel model;

    public List<BasePeopleCom> peoples = new List<BasePeopleCom>();

    public List<PrisonRoomCom> prisonRooms;
    public List<TortureRoomCom> tortureRooms;
    public DiningHallCom diningHallRoom;

    float last1sCheckTime, last30sCheckTime;
    void Start()
    {
    }

    private void Update() {
        if(Time.time - last1sCheckTime > 1f) {
            last1sCheckTime = Time.time;
        }
        // Every 30 s one eligible room may show a comment.
        if(Time.time - last30sCheckTime > 30f) {
            last30sCheckTime = Time.time;
            CheckAndShowDialog();
        }
    }
    public void SetModel(PrisonModel p) {
        model = p;
        InitPrisonRooms();
        InitTortureRooms();
        InitDiningHall();
        InitPrison();
    }

    /// <summary>
    /// Only unlocked rooms with at least one prisoner lying on a bed qualify. One is picked at
    /// random, and the null check guards that pick.
    /// </summary>
    void CheckAndShowDialog() {
        List<PrisonRoomCom> checkRoom = new List<PrisonRoomCom>();
        for (int i = 0; i < prisonRooms.Count; i++)
        {
            if (prisonRooms[i].IsUnlocked() && prisonRooms[i].HasPrisonerLieOnBed())
                checkRoom.Add(prisonRooms[i]);
        }
        PrisonRoomCom ranRoom = RandomUtils.GetRand<PrisonRoomCom>(checkRoom);
        if (ranRoom != null) {
            ranRoom.CheckAndTalkAboutLevel();
        }
    }
    void InitPrisonRooms() {
        for (int i = 0; i < prisonRooms.Count; i++)
        {
            prisonRooms[i].SetModel(model.prisonRooms[i]);
        }
    }
    void InitTortureRooms() {
        for (int i = 0; i < tortureRooms.Count; i++)
        {
            tortureRooms[i].SetModel(model.tortureRooms[i]);
        }
    }
    void InitDiningHall() {
        diningHallRoom.SetModel(model.diningHall);
    }
    void InitPrison() {
        
    }
    /// <summary>
    /// Does nothing unless there is an unlocked room with a free bed. The bed is occupied before
    /// the task starts, so a later call cannot pick the same bed.
    /// </summary>
    public void AddPeople(BasePeopleCom people) {
        PrisonRoomCom freeRoom = GetFreeRoom();
        if(freeRoom != null) {
            BedCom freeBed = freeRoom.GetFreeBed();
            if(freeBed != null) {
                people.RemoveAllTask();
                people.AddTask(new PrisonerGoToEnterAndChangeClothTask(people, enterPos, freeRoom, freeBed, true));
                
                freeBed.Occupy(people);
                people.StartCurrentTask();
            }
        }
    }
    /// <summary>
    /// Scans every prison room and every torture room, releasing any bed or station linked to the
    /// prisoner, as well as removing it from peoples.
    /// </summary>
    public void RemovePeople(PrisonerCom prisoner) {
        peoples.Remove(prisoner);
        for (int i = 0; i < prisonRooms.Count; i++)
        {
            BedCom bed = prisonRooms[i].GetBedByPrisoner(prisoner);
            if (bed != null)
            {
                bed.Release();
            }
        }
        for (int i = 0; i < tortureRooms.Count; i++)
        {
            TortureCom torture = tortureRooms[i].GetTortureByPrisoner(prisoner);
            if (torture != null)
            {
                torture.Release();
            }
        }
    }
    /// <summary>
    /// Visits rooms in RandomUtils.RandomForeach order. The callback returns true for a room
    /// reporting a free station; freeTorture stays null if none does.
    /// </summary>
    public TortureCom GetFreeTorture() {
        TortureCom freeTorture = null;
        RandomUtils.RandomForeach<TortureRoomCom>(tortureRooms, (room) => {
            if (room.HasFreeTorture()) {
                freeTorture = room.GetFreeTorture();
                return true;
            }
            return false;
        });
        return freeTorture;
    }

    /// <summary>
    /// roomId indexes prisonRooms and bedId indexes that room's unlockable objects.
    /// </summary>
    public BedCom GetBedById(int roomId, int bedId) {
        return prisonRooms[roomId].GetBedById(bedId);
    }

    /// <summary>
    /// Uses the same test as GetFreeRoom, but returns only whether a match exists.
    /// </summary>
    public bool HasFreePrisonBed() {
        for (int i = 0; i < prisonRooms.Count; i++)
        {
            if (prisonRooms[i].HasFreeBed() && prisonRooms[i].IsUnlocked()) return true;
        }
        return false;
    }
    public PrisonRoomCom GetFreeRoom() {
        for (int i = 0; i < prisonRooms.Count; i++)
        {
            if (prisonRooms[i].HasFreeBed() && prisonRooms[i].IsUnlocked()) return prisonRooms[i];
        }
        return null;
    }
    /// <summary>
    /// Each prisoner gets a 20 s session. The station is occupied before the next search, and
    /// prisoners left without a station are only logged.
    /// </summary>
    public void AllPrisonerGoToTorture() {
        float sec = 20f;
        for (int i = 0; i < peoples.Count; i++)
        {
            TortureCom freeTorture = GetFreeTorture();
            if (freeTorture != null) {
                freeTorture.Occupy(peoples[i]);
                ((PrisonerCom)peoples[i]).GoToTorture(freeTorture, sec);
            }
            else
            {
                Debug.Log("NoFree Torture");
            }
            
        }
    }

    /// <summary>
    /// Sends every listed prisoner to the one dining hall, casting each entry to PrisonerCom.
    /// </summary>
    public void AllPrisonerGoToDining() {
        for (int i = 0; i < peoples.Count; i++)
        {
            if (diningHallRoom != null) {
                ((PrisonerCom)peoples[i]).GoToEat(diningHallRoom);
            }
            else
            {
                Debug.Log("NoFree diningHall");
            }
        }
    }
}
