/*
 * A water torture station. Starting sets startTortureed, plays the water particles including
 * children and plays the guard's punishment animation; ending clears the flag, runs the base
 * logic, stops the particles and returns the guard to standing. The water plane polls the flag.
 */
using DG.Tweening;
using UnityEngine;

public class WaterTortureCom : TortureCom {
    public ParticleSystem waterEff;
    public BasePeopleCom waterTortureGuard;
    public bool startTortureed;
    /// <summary>
    /// 开始酷刑时调用
    /// </summary>
    public override void OnPlayTorture (float sec) {
        startTortureed = true;
        waterEff.Play(true);
        waterTortureGuard.PlayAnim(Soldier.Punishment3);

    }

    /// <summary>
    /// 酷刑结束时调用
    /// </summary>
    public override void OnEndTorture () {
        startTortureed = false;
        base.OnEndTorture();
        waterEff.Stop(true);
        waterTortureGuard.PlayAnim(Soldier.Stand);
    }

    
}
