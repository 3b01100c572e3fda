// Stand-in for Unity's UnityEngine.SceneManagement; scenes are builders the host registers instead of built scene files.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are builder callbacks registered by name. LoadScene and LoadSceneAsync queue a
    /// SceneLoad on EngineLoop, and its Poll calls Load once progress has reached 0.9 and
    /// allowSceneActivation is set. In Single mode, Load makes the new scene active and destroys
    /// the roots of every other scene in the loaded list. It then runs the builder with the new
    /// scene temporarily active, so that created objects land in it, and raises sceneLoaded.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    internal sealed class SceneData
    {
        private static int s_nextHandle;

        public readonly int handle = ++s_nextHandle;
        public string name;
        public int buildIndex = -1;
        public bool isLoaded = true;
    }

    public struct Scene : IEquatable<Scene>
    {
        private readonly SceneData m_data;

        internal Scene(SceneData data)
        {
            m_data = data;
        }

        public int handle => m_data?.handle ?? 0;

        /// <summary>
        /// A default Scene with no data gives an empty array here, whereas Unity throws an
        /// ArgumentException for a scene that is not loaded.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            SceneData data = m_data;
            return data == null ? new GameObject[0]
                : GameObject.s_all.FindAll(go => !go.m_destroyed && go.m_transform.m_parent == null && go.m_scene == data).ToArray();
        }

        public bool Equals(Scene other) => m_data == other.m_data;

        public override bool Equals(object obj) => obj is Scene s && Equals(s);

        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        private static readonly List<string> s_buildOrder = new List<string>();
        private static readonly List<SceneData> s_loaded = new List<SceneData>();
        private static SceneData s_active;
        private static SceneData s_dontDestroy;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static SceneData ActiveScene
        {
            get
            {
                if (s_active == null)
                {
                    s_active = new SceneData { name = "Untitled" };
                    s_loaded.Add(s_active);
                }
                return s_active;
            }
        }

        internal static SceneData DontDestroyScene => s_dontDestroy ?? (s_dontDestroy = new SceneData { name = "DontDestroyOnLoad" });

        public static void RegisterScene(string name, Action build)
        {
            if (!s_buildOrder.Contains(name))
            {
                s_buildOrder.Add(name);
            }
            s_builders[name] = build;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            SceneLoad op = Queue(sceneName, mode);
            if (op != null)
            {
                op.m_progress = 0.9f;
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneName, mode);

        private static SceneLoad Queue(string sceneName, LoadSceneMode mode)
        {
            if (!s_builders.ContainsKey(sceneName ?? ""))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var op = new SceneLoad(sceneName, mode);
            EngineLoop.AddOperation(op);
            return op;
        }

        private static void SetActive(SceneData data)
        {
            Scene previous = new Scene(s_active);
            s_active = data;
            activeSceneChanged?.Invoke(previous, new Scene(data));
        }

        private static void Unload(SceneData data)
        {
            foreach (GameObject root in new Scene(data).GetRootGameObjects())
            {
                Object.DestroyNow(root);
            }
            data.isLoaded = false;
            s_loaded.Remove(data);
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            var data = new SceneData { name = name, buildIndex = s_buildOrder.IndexOf(name) };
            s_loaded.Add(data);
            if (mode == LoadSceneMode.Single)
            {
                SetActive(data);
                foreach (SceneData old in s_loaded.ToArray())
                {
                    if (old != data)
                    {
                        Unload(old);
                    }
                }
                Time.s_levelLoadTime = Time.s_time;
            }
            SceneData keep = s_active;
            s_active = data;
            try
            {
                s_builders[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            s_active = keep;
            sceneLoaded?.Invoke(new Scene(data), mode);
        }

        internal static void ResetScenes()
        {
            s_loaded.Clear();
            s_active = null;
            s_dontDestroy = null;
        }

        private sealed class SceneLoad : AsyncOperation
        {
            private readonly string m_name;
            private readonly LoadSceneMode m_mode;

            public SceneLoad(string name, LoadSceneMode mode)
            {
                m_name = name;
                m_mode = mode;
            }

            internal override bool Poll()
            {
                if (m_progress < 0.9f)
                {
                    m_progress = 0.9f;
                    return false;
                }
                if (!allowSceneActivation)
                {
                    return false;
                }
                Load(m_name, m_mode);
                Complete();
                return true;
            }
        }
    }
}
