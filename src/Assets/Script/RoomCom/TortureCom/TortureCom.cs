/*
 * Base torture station. PrisonerEnter occupies it, turns off the prisoner's navigation agent and
 * snaps the prisoner to the level's pose. 0.05 s later it plays the level's prisoner animation and
 * calls OnPlayTorture. Update ends the session once the given seconds pass: it moves the prisoner
 * to the trigger point and calls OnEndTorture, which runs the level's environment end animation
 * and then the finish callback. Only after that does it call Release, so overrides can still use
 * people.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TortureCom : BaseUpgradeCom
{
    public List<string> prisonerAnimNames;
    public List<Transform> prisonerAnimPos;
    public Transform triggerPos;
    public Vector3 GetTriggerPos() => triggerPos.position;
    public EnvAnimCom[] envAnims;
    float startTime, lastSec;
    public bool isTorturing;
    private Action onFinishCb;
    public virtual void PrisonerEnter(BasePeopleCom p, float sec) {
        if (p != null)
        {
            Occupy(p);
            isTorturing = true;
            lastSec = sec;
            startTime = Time.time;
            people.SetAgentEnable(false);
            people.anim.StopAnim();
            people.transform.position = prisonerAnimPos[level].position;
            people.transform.rotation = prisonerAnimPos[level].rotation;
            SupportBehavior.inst.AddCbAfter(0.05f, () => {
                people.PlayAnim(prisonerAnimNames[level]);
                OnPlayTorture(lastSec);
            }, false);
        }
        
    }
    void Update()
    {
        if (isTorturing)
        {
            // Equivalent to elapsed time > lastSec. A start at 100 with sec 20 ends on the first
            // frame after 120.
            if (Time.time - lastSec > startTime) {
                isTorturing = false;
                people.transform.position = GetTriggerPos();
                OnEndTorture();
                Release();
            }
        }
    }
    public virtual void OnPlayTorture(float sec) {
        if (envAnims.Length > 0)
        {
            if (envAnims[level] != null) envAnims[level].PlayAnim();
        }
    }
    public virtual void OnEndTorture() {
        if (envAnims.Length > 0)
        {
            if (envAnims[level] != null) envAnims[level].PlayEndAnim();
        }
        onFinishCb?.Invoke();
    }

    /// <summary>
    /// Replaces any earlier callback; only one is held at a time.
    /// </summary>
    public void AddFinishCb(Action cb) { onFinishCb = cb; }
}
