/*
 * Every five seconds this polls the listed water tortures and tweens the water plane over two
 * seconds with linear ease. The plane rises to local y 0.6 if any torture has started and drops to
 * -0.6 when none has.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WaterTorturePlaneCom : MonoBehaviour {
    float CHECK_GAP = 5f;
    public List<WaterTortureCom> waterTortures = new List<WaterTortureCom>();
    float lastCheckTime = 0;
    public bool isEmpty;
    public GameObject waterPlane;

    // Update is called once per frame
    void Update () {

        // lastCheckTime starts at 0, so the first poll happens once Time.time passes five seconds.
        if (Time.time- lastCheckTime > CHECK_GAP) {
            lastCheckTime = Time.time;
            isEmpty = true;
            for (int i = 0; i < waterTortures.Count; i++) {
                if (waterTortures[i].startTortureed) {
                    isEmpty = false;
                    // DOKill stops any running move first, so a new move does not run alongside an
                    // earlier one.
                    waterPlane.transform.DOKill();
                    waterPlane.transform.DOLocalMove(new Vector3(1.78f, 0.6f, -2.52f),2).SetEase(Ease.Linear);
                }

                
            }

            if (isEmpty) {
                waterPlane.transform.DOKill();
                waterPlane.transform.DOLocalMove(new Vector3(1.78f, -0.6f, -2.52f), 2).SetEase(Ease.Linear);
            }
        }
	}
}
