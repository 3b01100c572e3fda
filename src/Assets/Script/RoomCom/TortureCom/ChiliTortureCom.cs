/*
 * Torture station variant. Per level, it moves a copy of that level's chili prop into the
 * prisoner's right hand, plays a smoke effect, and tweens the first material of the prisoner's
 * head to red over 2 s with DOTween. On end it runs the base end first, then stops the smoke,
 * shows the original prop again, destroys the copy and tweens the head back to white.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ChiliTortureCom : TortureCom
{
    public List<GameObject> chiliGos;
    public List<Vector3> chiliPos, chiliRot;
    GameObject otherChiliGo;
    public ParticleSystem smokeEff;
    public Renderer render;

    public override void OnPlayTorture(float sec)
    {
        // The null check keeps a repeated play from making another copy. The level's original prop
        // is hidden while its copy is in hand, placed with that level's chiliPos and chiliRot.
        if(otherChiliGo == null)
        {
            if (chiliGos[level] != null)
            {
                otherChiliGo = Instantiate(chiliGos[level]);
                chiliGos[level].SetActive(false);
                otherChiliGo.SetActive(true);
                otherChiliGo.transform.SetParent(people.rightHand);
                otherChiliGo.transform.localPosition = chiliPos[level];
                otherChiliGo.transform.localRotation = Quaternion.Euler(chiliRot[level]);
            }
        }

        if(smokeEff != null) smokeEff.Play(true);
        render = people.head.GetComponent<Renderer>();
        render.materials[0].DOColor(Color.red, 2f);
        base.OnPlayTorture(sec);
    }
    public override void OnEndTorture()
    {
        base.OnEndTorture();
        if(smokeEff != null) smokeEff.Stop(true);
        if (otherChiliGo != null)
        {
            chiliGos[level].SetActive(true);
            otherChiliGo.SetActive(false);
            otherChiliGo.transform.SetParent(null);
            Destroy(otherChiliGo);
            otherChiliGo = null;
        }
        render = people.head.GetComponent<Renderer>();
        render.materials[0].DOColor(Color.white, 2f);
    }

}
