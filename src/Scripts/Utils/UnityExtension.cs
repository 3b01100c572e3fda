/*
 * Extension helpers for GameObjects, Transforms and vectors: distance and facing that ignore
 * height, a depth-first walk over an object and all its descendants, setting the layer on the
 * whole tree, getting or adding a component, and resetting the local transform.
 */
using System;
using UnityEngine;

public static class UnityExtension
{
    public static float DistanceXZ(this Vector3 a, Vector3 b)
    {
        float dx = a.x - b.x;
        float dz = a.z - b.z;
        // Ignores y; for example, points (0,5,0) and (3,0,4) are 5 apart.
        return Mathf.Sqrt(dx * dx + dz * dz);
    }

    public static void IterateGameObject(this GameObject go, Action<GameObject> cb)
    {
        // Calls cb on the parent before its children, recursing through children in index order.
        cb(go);
        var t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            t.GetChild(i).gameObject.IterateGameObject(cb);
        }
    }

    public static void SetAllLayer(this GameObject go, int layer)
    {
        go.IterateGameObject((g) => { g.layer = layer; });
    }

    public static T GetMissingComponent<T>(this GameObject go) where T : Component
    {
        var com = go.GetComponent<T>();
        if (com == null)
        {
            com = go.AddComponent<T>();
        }
        return com;
    }

    public static void Reset(this GameObject go)
    {
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }

    public static void LookAtXZ(this Transform t, Vector3 target)
    {
        // Moves the target to this transform's own height, so the turn happens only around the
        // vertical axis.
        t.LookAt(new Vector3(target.x, t.position.y, target.z));
    }
}
