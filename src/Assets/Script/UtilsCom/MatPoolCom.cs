/*
 * Singleton holding two shared materials. Both switch methods walk a GameObject through
 * UnityExtension.IterateGameObject and give the chosen material to each visited object that has a
 * Renderer but no ParticleSystem.
 */
using UnityEngine;

public class MatPoolCom : MonoSingleton<MatPoolCom>
{
    public Material normalSceneMat;
    public Material lightSceneMat;
    public void SwitchAllChildrenObjMatToLight(GameObject go) {
        SwitchAllChildrenObjMat(go, lightSceneMat);
    }
    public void SwitchAllChildrenObjMatToNormal(GameObject go) {
        SwitchAllChildrenObjMat(go, normalSceneMat);
    }
    void SwitchAllChildrenObjMat(GameObject go, Material mat) {
        UnityExtension.IterateGameObject(go, (g) => {
            if(g.GetComponent<Renderer>() != null
                && g.GetComponent<ParticleSystem>() == null) g.GetComponent<Renderer>().material = mat;
        });
    }
}
