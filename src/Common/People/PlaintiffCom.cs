/*
 * Plaintiff character that carries drum sticks. Mesh setup collects every child whose name
 * contains "stick" and hides them, and HitDrum turns toward the drum on the horizontal plane and
 * plays the drumming clip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaintiffCom : BasePeopleCom
{
    private string plaintiffHitDrumAnimName = "PeopleDrumming";
    public List<GameObject> drumSticks = new List<GameObject>();
    /// <summary>
    /// Per the comment, a plaintiff may complain only once; this flag records that.
    /// </summary>
    public bool hasComplain; //一个原告只能申诉一次
    public CriminalCom follower;

    public override void InitMesh()
    {
        base.InitMesh();
        // Searches the whole object rather than only meshRoot, so sticks outside the chosen mesh
        // are found as well.
        base.gameObject.IterateGameObject((g) =>
        {
            if (g.name.IndexOf("stick") >= 0)
            {
                drumSticks.Add(g);
            }
        });
        ShowStick(false);
    }

    public override void GoBackToBirthPosAndDie()
    {
        base.GoBackToBirthPosAndDie();
    }

    public void ShowStick(bool show)
    {
        for (int i = 0; i < drumSticks.Count; i++)
        {
            drumSticks[i].SetActive(show);
        }
    }

    public void HitDrum(Vector3 p)
    {
        transform.LookAtXZ(p);
        PlayAnim(plaintiffHitDrumAnimName);
    }
}
