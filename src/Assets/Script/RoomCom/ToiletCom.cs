/*
 * Toilet piece; GetLiedownPos and GetLiedownRot return the sit point's pose, and GetTriggerPos the
 * trigger point.
 */
using UnityEngine;

public class ToiletCom : BaseUpgradeCom
{
    public Transform peopleSitPos;

    public Vector3 GetLiedownPos() => peopleSitPos.position;
    public Quaternion GetLiedownRot() => peopleSitPos.rotation;
    public Vector3 GetTriggerPos() => triggerPos.position;
    public Transform triggerPos;
}
