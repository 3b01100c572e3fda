// Stand-in for Unity's UnityEngine.GameObject and Component (components, activation, Find, SendMessage).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        /// <summary>
        /// Only RequireReceiver is defined here; Unity's enum also has DontRequireReceiver.
        /// </summary>
        RequireReceiver = 0
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();

        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_dying;
        internal SceneData m_scene;

        public GameObject(string name) : this(name, SceneManager.ActiveScene)
        {
        }

        private GameObject(string name, SceneData scene)
        {
            this.name = name;
            m_scene = scene;
            m_transform = new Transform();
            AttachComponent(m_transform);
            s_all.Add(this);
        }

        internal static GameObject Detached(string name) => new GameObject(name, null);

        public Transform transform => m_transform;

        /// <summary>
        /// Any integer is accepted here, while Unity rejects layers outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string can be assigned here, whereas Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; ; t = t.m_parent)
                {
                    GameObject g = t.m_gameObject;
                    if (!g.m_activeSelf || g.m_dying || g.m_destroyed)
                    {
                        return false;
                    }
                    if (t.m_parent == null)
                    {
                        return g.m_scene != null;
                    }
                }
            }
        }

        internal bool activeInChain
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal SceneData sceneData => m_transform.root.m_gameObject.m_scene;

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            m_activeSelf = value;
            RefreshActivation(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type != typeof(Transform) && m_transform.GetType() != type)
                {
                    ReplaceTransform(type);
                }
                return m_transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            // No DisallowMultipleComponent check is made, so a second copy of such a component is
            // always added; Unity refuses it with an error.
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (activeInHierarchy)
            {
                RefreshComponent(c);
            }
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
        }

        internal void ReplaceTransform(Type type)
        {
            Transform old = m_transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_gameObject = this;
            t.m_localPosition = old.m_localPosition;
            t.m_localRotation = old.m_localRotation;
            t.m_localScale = old.m_localScale;
            t.m_parent = old.m_parent;
            if (old.m_parent != null)
            {
                old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = t;
            }
            foreach (Transform child in old.m_children)
            {
                child.m_parent = t;
                t.m_children.Add(child);
            }
            old.m_children.Clear();
            old.m_parent = null;
            old.m_destroyed = true;
            m_components[m_components.IndexOf(old)] = t;
            m_transform = t;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_components)
            {
                if (c is T t)
                {
                    results.Add(t);
                }
            }
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, true, list);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, false, list);
            return list.ToArray();
        }

        private static bool Collect<T>(GameObject go, bool includeInactive, bool first, List<T> results)
        {
            if (!includeInactive && !go.activeInChain)
            {
                return false;
            }
            foreach (Component c in go.m_components)
            {
                if (c is T t)
                {
                    results.Add(t);
                    if (first)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                if (Collect(child.m_gameObject, includeInactive, first, results) && first)
                {
                    return true;
                }
            }
            return false;
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInParent<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (includeInactive || t.m_gameObject.activeInChain)
                {
                    foreach (Component c in t.m_gameObject.m_components)
                    {
                        if (c is T x)
                        {
                            list.Add(x);
                        }
                    }
                }
            }
            return list.ToArray();
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }

        /// <summary>
        /// Messages are delivered even when the object is inactive, unlike Unity, which sends no
        /// messages to inactive objects.
        /// </summary>
        private bool Deliver(string methodName, object value)
        {
            bool found = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    found |= MonoBehaviour.InvokeMessage(mb, methodName, value);
                }
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            string rest = string.Join("/", parts, 1, parts.Length - 1);
            foreach (GameObject go in s_all.ToArray())
            {
                if (go.m_destroyed || go.name != parts[0] || !go.activeInHierarchy || (rooted && go.m_transform.m_parent != null))
                {
                    continue;
                }
                if (parts.Length == 1)
                {
                    return go;
                }
                Transform t = go.m_transform.Find(rest);
                if (t != null && t.m_gameObject.activeInHierarchy)
                {
                    return t.m_gameObject;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just matches nothing here, whereas Unity throws for a tag that is
            // not defined.
            return s_all.FindAll(go => !go.m_destroyed && go.tag == tag && go.activeInHierarchy).ToArray();
        }

        internal static void RefreshActivation(GameObject go)
        {
            if (go.m_destroyed)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                RefreshActivation(child.m_gameObject);
            }
        }

        internal static void RefreshComponent(Component c)
        {
            if (c.m_destroyed || c.m_dying)
            {
                return;
            }
            if (!c.m_awoken && c.m_gameObject.activeInHierarchy)
            {
                c.m_awoken = true;
                c.EngineAwake();
            }
            if (c is Behaviour b)
            {
                b.RefreshRunning();
            }
            if (c is MonoBehaviour mb && !c.m_gameObject.activeInHierarchy)
            {
                mb.StopAllCoroutines();
            }
        }

        internal void DestroyHierarchy()
        {
            if (m_destroyed || m_dying)
            {
                return;
            }
            var all = new List<GameObject>();
            CollectTree(this, all);
            foreach (GameObject g in all)
            {
                g.m_dying = true;
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    RefreshComponent(c);
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    if (c.m_awoken && !c.m_destroyed)
                    {
                        c.EngineDestroy();
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_components)
                {
                    c.m_destroyed = true;
                }
                g.m_destroyed = true;
            }
            m_transform.Detach();
        }

        private static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_transform.m_children)
            {
                CollectTree(child.m_gameObject, all);
            }
        }

        internal void DestroyComponent(Component c)
        {
            if (c.m_dying)
            {
                return;
            }
            c.m_dying = true;
            if (c is Behaviour b)
            {
                b.RefreshRunning();
            }
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            if (c.m_awoken)
            {
                c.EngineDestroy();
            }
            m_components.Remove(c);
            c.m_destroyed = true;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken;
        internal bool m_dying;

        public GameObject gameObject => m_gameObject;

        public Transform transform => m_gameObject?.m_transform;

        public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);

        public override string name
        {
            get => m_gameObject != null ? m_gameObject.name : base.name;
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);

        public T GetComponentInParent<T>(bool includeInactive = false) => m_gameObject.GetComponentInParent<T>(includeInactive);

        internal virtual void EngineAwake()
        {
        }

        internal virtual void EngineDestroy()
        {
        }
    }
}
