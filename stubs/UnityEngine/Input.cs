// Stand-in for UnityEngine.Input and KeyCode (Unity engine): keys and mouse set by EngineHost, no devices.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No device is read: key and mouse state change only through the internal Press, Release and
    /// s_MousePosition, while Unity reads real input.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_PendingUp = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        internal static Vector3 s_MousePosition;

        internal static void Press(KeyCode key)
        {
            if (s_Held.Add(key))
            {
                s_PendingDown.Add(key);
            }
        }

        internal static void Release(KeyCode key)
        {
            if (s_Held.Remove(key))
            {
                s_PendingUp.Add(key);
            }
        }

        // Called at the start of each frame: presses since the last frame become this frame's "down".
        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            s_Down.UnionWith(s_PendingDown);
            s_Up.UnionWith(s_PendingUp);
            s_PendingDown.Clear();
            s_PendingUp.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_PendingDown.Clear();
            s_PendingUp.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_MousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key) || s_Down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Q = 113,
        T = 116,
        Mouse0 = 323
    }
}
