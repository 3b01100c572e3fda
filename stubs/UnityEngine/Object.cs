// Stand-in for Unity's UnityEngine.Object (Instantiate, Destroy, Find, null semantics of destroyed objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId;
        private readonly int m_instanceId = ++s_nextId;
        private string m_name = "";
        internal bool m_destroyed;

        public virtual string name
        {
            get => m_name;
            set => m_name = value;
        }

        public override string ToString() => $"{name} ({GetType().FullName})";

        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);

        public override int GetHashCode() => m_instanceId;

        public int GetInstanceID() => m_instanceId;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => Clone(original, null, false, null);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, (position, rotation));

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                EngineLoop.ScheduleDestroy(obj, t);
            }
        }

        public static void DestroyImmediate(Object obj) => DestroyNow(obj);

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    go.DestroyHierarchy();
                    break;
                case Transform t:
                    Debug.LogError($"Destroying the transform component of '{t.name}' is not permitted; destroy the GameObject instead.");
                    break;
                case Component c:
                    c.m_gameObject.DestroyComponent(c);
                    break;
                default:
                    obj.m_destroyed = true;
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
            {
                // Whatever object in a hierarchy is passed, its whole root moves to the persistent
                // scene, unlike Unity, which accepts only root objects or components on them and
                // warns otherwise.
                GameObject root = go.transform.root.gameObject;
                if (root.m_scene != null)
                {
                    root.m_scene = SceneManager.DontDestroyScene;
                }
            }
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);

        public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T), false).Cast<T>().ToArray();

        public static Object FindObjectOfType(Type type, bool includeInactive)
        {
            foreach (Object o in FindAll(type, includeInactive))
            {
                return o;
            }
            return null;
        }

        private static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                if (go.m_destroyed || go.sceneData == null || !(includeInactive || go.activeInHierarchy))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        private static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? pose)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                return CloneAsset(original);
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(srcRoot, map);
            root.name = srcRoot.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component src)
                {
                    CopyComponent(src, (Component)pair.Value, map);
                }
            }
            Transform t = root.transform;
            Transform st = srcRoot.transform;
            if (parent != null)
            {
                t.Attach(parent);
                if (worldStays)
                {
                    t.position = st.position;
                    t.rotation = st.rotation;
                }
            }
            else
            {
                t.m_localPosition = st.position;
                t.m_localRotation = st.rotation;
                root.m_scene = SceneManager.ActiveScene;
            }
            if (pose.HasValue)
            {
                t.position = pose.Value.pos;
                t.rotation = pose.Value.rot;
            }
            GameObject.RefreshActivation(root);
            return map[original];
        }

        private static Object CloneAsset(Object original)
        {
            Type type = original.GetType();
            ConstructorInfo copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { type }, null);
            // A copy constructor or a shallow MemberwiseClone is used, so reference fields stay
            // shared with the original, unlike Unity, which copies the asset's serialized fields
            // into a new object.
            var clone = copy != null ? (Object)copy.Invoke(new object[] { original }) : (Object)original.MemberwiseClone();
            clone.m_destroyed = false;
            clone.name = original.name + "(Clone)";
            return clone;
        }

        private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = GameObject.Detached(src.name);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            foreach (Component c in src.m_components)
            {
                if (c.m_destroyed)
                {
                    continue;
                }
                if (c is Transform)
                {
                    if (c.GetType() != typeof(Transform))
                    {
                        go.ReplaceTransform(c.GetType());
                    }
                    map[c] = go.transform;
                }
                else
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.AttachComponent(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in src.transform.m_children)
            {
                CloneTree(child.gameObject, map).transform.Attach(go.transform);
            }
            return go;
        }

        private static readonly object Skip = new object();
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        private static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        private static FieldInfo[] CopiedFields(Type type)
        {
            if (s_fields.TryGetValue(type, out FieldInfo[] result))
            {
                return result;
            }
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform))
                {
                    continue;
                }
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))))
                    {
                        continue;
                    }
                    list.Add(f);
                }
            }
            result = list.ToArray();
            s_fields[type] = result;
            return result;
        }

        private static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Transform st)
            {
                var dt = (Transform)dst;
                dt.m_localPosition = st.m_localPosition;
                dt.m_localRotation = st.m_localRotation;
                dt.m_localScale = st.m_localScale;
            }
            if (src is Behaviour sb)
            {
                ((Behaviour)dst).m_enabled = sb.m_enabled;
            }
            CopyFields(src, dst, map, 0);
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in CopiedFields(src.GetType()))
            {
                object v = CloneValue(f.GetValue(src), IsEngineType(f.DeclaringType), map, depth);
                if (v != Skip)
                {
                    f.SetValue(dst, v);
                }
            }
        }

        private static bool IsSerializableType(Type t, bool engine)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System"))
            {
                return false;
            }
            return engine || IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CloneValue(object v, bool engine, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the clone, unlike Unity's serializer, which gives
                // null arrays, lists and fields of plain serializable classes a new empty or
                // default value.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return v;
                case Delegate _:
                    return Skip;
            }
            Type t = v.GetType();
            // Any struct is copied whole, with all its fields, unlike Unity, which copies only its
            // own structs or those marked Serializable, and then only their serialized fields.
            if (t.IsValueType)
            {
                return v;
            }
            if (depth > 10)
            {
                return Skip;
            }
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                if (!IsSerializableType(et, engine))
                {
                    return Skip;
                }
                var src = (Array)v;
                Array a = Array.CreateInstance(et, src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    object e = CloneValue(src.GetValue(i), engine, map, depth + 1);
                    a.SetValue(e == Skip ? null : e, i);
                }
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (!IsSerializableType(t.GetGenericArguments()[0], engine))
                {
                    return Skip;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e = CloneValue(item, engine, map, depth + 1);
                    list.Add(e == Skip ? null : e);
                }
                return list;
            }
            if (!IsSerializableType(t, engine))
            {
                return Skip;
            }
            // The copy keeps the value's runtime type, unlike Unity, which copies a plain class
            // field as its declared type and drops the fields of a subclass unless the field is
            // marked SerializeReference.
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
