// Stand-in for Unity's UnityEngine.Resources and TextAsset, plus ViewLoader, which builds GameObjects from .view text files (in place of prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public string text
        {
            get
            {
                bool bom = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF;
                return bom ? Encoding.UTF8.GetString(m_bytes, 3, m_bytes.Length - 3) : Encoding.UTF8.GetString(m_bytes);
            }
        }

        public override string ToString() => text;
    }

    public static class Resources
    {
        private static readonly string[] s_textExtensions = { ".txt", ".bytes", ".json", ".csv", ".xml", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        internal static string RootPath => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>
        /// Unity loads imported assets of any type; this stub reads files under a Resources folder
        /// beside the program, trying path.view for Object, GameObject and component types, then
        /// the listed text extensions for Object and TextAsset, so any other type, such as a
        /// Texture2D, gives null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            path = (path ?? "").Replace('\\', '/').Trim().Trim('/');
            bool wantsView = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
            if (wantsView)
            {
                var go = (GameObject)Cached(path + ".view", file => ViewLoader.Build(File.ReadAllText(file, Encoding.UTF8)));
                if (go != null)
                {
                    return typeof(Component).IsAssignableFrom(systemTypeInstance) ? go.GetComponent(systemTypeInstance) : go;
                }
            }
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
            {
                foreach (string ext in s_textExtensions)
                {
                    Object text = Cached(path + ext, file => new TextAsset(File.ReadAllBytes(file)));
                    if (text != null)
                    {
                        return text;
                    }
                }
            }
            return null;
        }

        internal static void ClearCache() => s_cache.Clear();

        private static Object Cached(string relative, Func<string, Object> load)
        {
            if (s_cache.TryGetValue(relative, out Object cached))
            {
                return cached;
            }
            string file = Resolve(relative);
            if (file == null || !File.Exists(file))
            {
                return null;
            }
            Object asset = load(file);
            asset.name = Path.GetFileNameWithoutExtension(file);
            s_cache[relative] = asset;
            return asset;
        }

        private static string Resolve(string relative)
        {
            string current = RootPath;
            foreach (string part in relative.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                string next = Path.Combine(current, part);
                if (!File.Exists(next) && !Directory.Exists(next))
                {
                    if (!Directory.Exists(current))
                    {
                        return null;
                    }
                    next = Array.Find(Directory.GetFileSystemEntries(current), e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                    if (next == null)
                    {
                        return null;
                    }
                }
                current = next;
            }
            return current;
        }
    }

    public static class ViewLoader
    {
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        public static GameObject Build(string text)
        {
            List<GameObject> roots = Parse(text);
            if (roots.Count != 1)
            {
                throw new FormatException($"A view holds exactly one root object; this one holds {roots.Count}.");
            }
            return roots[0];
        }

        public static GameObject[] BuildScene(string text)
        {
            List<GameObject> roots = Parse(text);
            foreach (GameObject root in roots)
            {
                root.m_scene = SceneManager.ActiveScene;
            }
            foreach (GameObject root in roots)
            {
                GameObject.RefreshActivation(root);
            }
            return roots.ToArray();
        }

        /// <summary>
        /// Unity builds prefabs from serialized assets; here each line that is not blank or #
        /// defines one object as path:Comp Comp|Comp.field=value;..., a leading - makes it
        /// inactive, a parent path must come on an earlier line, and fields are set only after
        /// every line is read, so a value may name an object defined further down.
        /// </summary>
        private static List<GameObject> Parse(string text)
        {
            var roots = new List<GameObject>();
            var objects = new Dictionary<string, GameObject>();
            var assignments = new List<(GameObject go, string member, string value, string line)>();
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                bool inactive = line.StartsWith("-");
                string body = inactive ? line.Substring(1) : line;
                int bar = body.IndexOf('|');
                string fields = bar >= 0 ? body.Substring(bar + 1) : "";
                string head = bar >= 0 ? body.Substring(0, bar) : body;
                int colon = head.IndexOf(':');
                string path = (colon >= 0 ? head.Substring(0, colon) : head).Trim();
                string comps = colon >= 0 ? head.Substring(colon + 1) : "";
                int slash = path.LastIndexOf('/');
                GameObject go = GameObject.Detached(slash >= 0 ? path.Substring(slash + 1) : path);
                if (slash < 0)
                {
                    roots.Add(go);
                }
                else if (objects.TryGetValue(path.Substring(0, slash), out GameObject parent))
                {
                    go.transform.Attach(parent.transform);
                }
                else
                {
                    throw new FormatException($"View line '{line}': its parent '{path.Substring(0, slash)}' is not defined above it.");
                }
                go.m_activeSelf = !inactive;
                objects[path] = go;
                foreach (string comp in comps.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    go.AddComponent(ComponentType(comp, line));
                }
                foreach (string assignment in fields.Split(';'))
                {
                    int eq = assignment.IndexOf('=');
                    if (assignment.Trim().Length == 0)
                    {
                        continue;
                    }
                    if (eq < 0)
                    {
                        throw new FormatException($"View line '{line}': '{assignment.Trim()}' is not Comp.field=value.");
                    }
                    assignments.Add((go, assignment.Substring(0, eq).Trim(), assignment.Substring(eq + 1).Trim(), line));
                }
            }
            foreach ((GameObject go, string member, string value, string line) in assignments)
            {
                Assign(go, member, value, line, objects);
            }
            return roots;
        }

        private static Type ComponentType(string name, string line)
        {
            if (s_types.TryGetValue(name, out Type type))
            {
                return type;
            }
            for (int attempt = 0; attempt < 2 && type == null; attempt++)
            {
                if (attempt == 1)
                {
                    try
                    {
                        Assembly.Load("Game");
                    }
                    catch (IOException)
                    {
                    }
                }
                foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = asm.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = Array.FindAll(e.Types, t => t != null);
                    }
                    foreach (Type t in types)
                    {
                        if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                            && (type == null || type.Assembly == typeof(Object).Assembly))
                        {
                            type = t;
                        }
                    }
                }
            }
            if (type == null)
            {
                throw new FormatException($"View line '{line}': no component type named '{name}'.");
            }
            s_types[name] = type;
            return type;
        }

        private static void Assign(GameObject go, string member, string value, string line, Dictionary<string, GameObject> objects)
        {
            int dot = member.LastIndexOf('.');
            if (dot < 0)
            {
                throw new FormatException($"View line '{line}': '{member}' is not Comp.field.");
            }
            string compName = member.Substring(0, dot);
            string field = member.Substring(dot + 1);
            object target = compName == "GameObject" ? go : go.GetComponent(ComponentType(compName, line));
            if (target == null)
            {
                throw new FormatException($"View line '{line}': '{go.name}' has no {compName}.");
            }
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(field, flags);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, objects, line));
                    return;
                }
                PropertyInfo p = t.GetProperty(field, flags);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, objects, line));
                    return;
                }
            }
            throw new FormatException($"View line '{line}': {compName} has no field '{field}'.");
        }

        private static object Convert(string value, Type type, Dictionary<string, GameObject> objects, string line)
        {
            if (type == typeof(string))
            {
                return value;
            }
            if (value == "null" && !type.IsValueType)
            {
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!objects.TryGetValue(value, out GameObject go))
                {
                    throw new FormatException($"View line '{line}': no object at path '{value}'.");
                }
                if (type == typeof(GameObject))
                {
                    return go;
                }
                return go.GetComponent(type) ?? throw new FormatException($"View line '{line}': '{value}' has no {type.Name}.");
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string inner = value.Trim();
                if (!inner.StartsWith("[") || !inner.EndsWith("]"))
                {
                    throw new FormatException($"View line '{line}': a list is written [a,b,c], not '{value}'.");
                }
                inner = inner.Substring(1, inner.Length - 2);
                var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (string item in inner.Split(element == typeof(Vector3) ? ' ' : ','))
                {
                    if (item.Trim().Length > 0)
                    {
                        items.Add(Convert(item.Trim(), element, objects, line));
                    }
                }
                if (!type.IsArray)
                {
                    return items;
                }
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(value);
            }
            float[] n = null;
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Quaternion) || type == typeof(Color))
            {
                n = Array.ConvertAll(value.Split(','), s => float.Parse(s.Trim(), CultureInfo.InvariantCulture));
            }
            if (type == typeof(Vector3))
            {
                return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
            }
            if (type == typeof(Vector2))
            {
                return new Vector2(n[0], n[1]);
            }
            if (type == typeof(Quaternion))
            {
                return n.Length == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(n[0], n[1], n[2]);
            }
            if (type == typeof(Color))
            {
                return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            throw new FormatException($"View line '{line}': cannot write a {type.Name} as '{value}'.");
        }
    }
}
