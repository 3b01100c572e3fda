/*
 * Saved data for one prisoner: id, civivalue, income, isRight, the assigned room and bed, and two
 * mesh names.
 */
using UnityEngine;
public class PrisonerInfo : BaseSaveInfo {
    public int id;
    public int civivalue;
    public int income;
    public bool isRight;
    public int prisonRoomId;
    public int prisonBedId;
    public string prisonerMeshName;
    public string normalMeshName;

    public override void InitDefault() {
        id = 0;
        civivalue = 1;
        income = 0;
        isRight = true;
        prisonRoomId=0;
        prisonBedId = 0;
        prisonerMeshName = "";
        normalMeshName = "";
    }

    /// <summary>
    /// Starts from InitDefault, so id is 0, civivalue 1 and income 0; it then overrides the room,
    /// bed, isRight and both mesh names.
    /// </summary>
    public static PrisonerInfo GetPrisonerInfo(int rid, int bid, bool isRight, string prisonerMeshName, string normalMeshName) {
        PrisonerInfo p = new PrisonerInfo();
        p.InitDefault();
        p.prisonRoomId = rid;
        p.prisonBedId = bid;
        p.isRight = isRight;
        p.prisonerMeshName = prisonerMeshName;
        p.normalMeshName = normalMeshName;
        return p;
    }
}
