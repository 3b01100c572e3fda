/*
 * Creates effect objects by name, reusing a pooled instance when there is one and otherwise
 * loading and instantiating the prefab. When an effect is destroyed, it goes back to a per-name
 * pool. names records which pool each live effect belongs to, and destroyCbs holds the timed
 * callback for effects created with autoDestroy, scheduled on SupportBehavior. DestroyEffect
 * cancels any pending timer, pools the effects it tracks and destroys the ones it does not.
 * Dispose cancels all timers and clears the maps and pools without destroying the pooled objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CFramework
{
    public class EffectManager : IEffectManager
    {
        private IAssetManager assetMgr;
        private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();
        private Dictionary<GameObject, string> names = new Dictionary<GameObject, string>();
        private Dictionary<GameObject, Action> destroyCbs = new Dictionary<GameObject, Action>();

        public EffectManager(IAssetManager _assetMgr)
        {
            assetMgr = _assetMgr;
        }

        public void Init()
        {
        }

        public bool IsInited() => true;

        public bool CanSkip() => true;

        public void Dispose()
        {
            if (SupportBehavior.inst != null)
            {
                foreach (var cb in destroyCbs.Values)
                {
                    SupportBehavior.inst.RemoveCb(cb);
                }
            }
            destroyCbs.Clear();
            names.Clear();
            pool.Clear();
        }

        public GameObject CreateEffect(string name, Vector3 pos, bool autoDestroy, float duation = 2)
        {
            var eff = TakeFromPool(name);
            if (eff == null)
            {
                var prefab = assetMgr.LoadFromResource<GameObject>(eAssetType.Effect, name);
                if (prefab == null)
                {
                    Debug.LogWarning("Effect not found: " + name);
                    return null;
                }
                eff = Object.Instantiate(prefab);
                // Renaming the instance removes the "(Clone)" suffix Unity adds, so the object's
                // name matches its pool key.
                eff.name = name;
            }

            // Recorded for both new and pooled instances, because DestroyEffect removes this entry
            // when it pools the object.
            names[eff] = name;
            eff.transform.position = pos;
            eff.SetActive(true);
            if (autoDestroy)
            {
                // The closure captures this exact instance, and storing it lets DestroyEffect
                // cancel the timer if the effect is returned early.
                Action cb = () => DestroyEffect(eff);
                destroyCbs[eff] = cb;
                SupportBehavior.inst.AddCbAfter(duation, cb);
            }
            return eff;
        }

        public void DestroyEffect(GameObject obj)
        {
            // ReferenceEquals tests for a true null reference, so an object Unity has already
            // destroyed still reaches the cleanup below.
            if (ReferenceEquals(obj, null))
            {
                return;
            }

            if (destroyCbs.TryGetValue(obj, out var cb))
            {
                destroyCbs.Remove(obj);
                if (SupportBehavior.inst != null)
                {
                    SupportBehavior.inst.RemoveCb(cb);
                }
            }

            // An object not tracked in names is destroyed instead of pooled.
            if (!names.TryGetValue(obj, out var name))
            {
                if (obj != null)
                {
                    Object.Destroy(obj);
                }
                return;
            }

            names.Remove(obj);
            // A tracked object that Unity has already destroyed is forgotten rather than pooled.
            if (obj == null)
            {
                return;
            }

            obj.SetActive(false);
            if (!pool.TryGetValue(name, out var list))
            {
                list = new List<GameObject>();
                pool.Add(name, list);
            }
            list.Add(obj);
        }

        private GameObject TakeFromPool(string name)
        {
            if (!pool.TryGetValue(name, out var list))
            {
                return null;
            }

            // Takes from the end of the list and discards any entries Unity has destroyed since;
            // returns null once the list runs out.
            while (list.Count > 0)
            {
                var obj = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (obj != null)
                {
                    return obj;
                }
            }
            return null;
        }
    }
}
