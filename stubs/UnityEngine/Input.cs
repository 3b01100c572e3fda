// Stand-in for Unity's UnityEngine.Input and KeyCode; keys and mouse are fed by the host (SimulateKeyDown ...).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_up = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_held = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static void SimulateKeyDown(KeyCode key) => s_pending.Add(key);

        public static void SimulateKeyHeld(KeyCode key, bool held)
        {
            if (held)
            {
                s_held.Add(key);
            }
            else
            {
                s_held.Remove(key);
            }
        }

        public static void SimulateMouseButtonDown(int button) => SimulateKeyDown(KeyCode.Mouse0 + button);

        public static void SimulateMousePosition(Vector3 position) => mousePosition = position;

        internal static void BeginFrame()
        {
            s_up = s_down;
            s_down = s_pending;
            s_pending = new HashSet<KeyCode>();
            s_up.ExceptWith(s_down);
        }

        internal static void ResetState()
        {
            s_pending.Clear();
            s_down.Clear();
            s_up.Clear();
            s_held.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);

        public static bool GetKey(KeyCode key) => s_down.Contains(key) || s_held.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
    }

    /// <summary>
    /// Only four key codes are defined here, unlike Unity's KeyCode, which names every keyboard,
    /// mouse and joystick key, so no other key can be simulated or queried.
    /// </summary>
    public enum KeyCode
    {
        N = 110, Q = 113, U = 117,
        Mouse0 = 323
    }
}
