// Stand-in for Unity's UnityEngine.Application, PlayerPrefs (one JSON file), Debug (console) and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType
    {
        /// <summary>
        /// Unity also defines Assert = 1, which this stub lacks.
        /// </summary>
        Error = 0, Warning = 2, Log = 3, Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Unity picks a per-platform folder; this stub reads the UNITY_PERSISTENT_DATA_PATH
        /// variable or uses a save folder beside the program, and creates it on every read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                string path = string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "save") : env;
                Directory.CreateDirectory(path);
                return Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
            }
        }

        public static bool runInBackground { get; set; } = true;

        public static int targetFrameRate { get; set; } = -1;

        internal static void RaiseLog(string message, string stackTrace, LogType type) => logMessageReceived?.Invoke(message, stackTrace, type);

        internal static void ResetState()
        {
            targetFrameRate = -1;
            runInBackground = true;
        }
    }

    /// <summary>
    /// Only strings can be set or read here, unlike Unity, which also has SetInt, SetFloat, GetInt
    /// and GetFloat; stored ints and floats are visible only to HasKey and are cleared by
    /// DeleteKey.
    /// </summary>
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_store;
        private static bool s_dirty;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        private static Store Data
        {
            get
            {
                if (s_store == null)
                {
                    string file = FilePath;
                    s_store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) ?? new Store() : new Store();
                }
                return s_store;
            }
        }

        private static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
            s_dirty = true;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value ?? "";
        }

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void DeleteKey(string key) => Remove(key);

        public static void DeleteAll()
        {
            s_store = new Store();
            s_dirty = true;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
            s_dirty = false;
        }

        internal static void SaveIfDirty()
        {
            if (s_dirty)
            {
                Save();
            }
        }

        internal static void Reload()
        {
            SaveIfDirty();
            s_store = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message);

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => Write(LogType.Exception, exception);

        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : "Error: ";
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(message is Exception e ? e.GetType().Name + ": " + e.Message : text, message is Exception ex ? ex.StackTrace ?? "" : "", type);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;

        public static int height { get; private set; } = 1280;

        public static bool fullScreen { get; set; }

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            fullScreen = fullscreen;
        }

        internal static void ResetState() => SetResolution(720, 1280, false);
    }
}
