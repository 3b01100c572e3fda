/*
 * Bed furniture with a lie-down pose and a trigger point. IsPeopleOnBed is true only when the
 * occupant is within 1 unit of the lie-down point on the XZ plane and is in PrisonerSleepState.
 */
using UnityEngine;

public class BedCom : BaseUpgradeCom
{
    public Transform peopleLiedownPos;
    public Transform triggerPos;

    public Vector3 GetLiedownPos() => peopleLiedownPos.position;
    public Quaternion GetLiedownRot() => peopleLiedownPos.rotation;
    public Vector3 GetTriggerPos() => triggerPos.position;
    public bool IsPeopleOnBed() => UnityExtension.DistanceXZ(people.transform.position, peopleLiedownPos.position) < 1f &&
                                    people.GetCurrentState() is PrisonerSleepState;
}
