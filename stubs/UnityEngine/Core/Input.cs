// Stand-in for Unity's Input: keys, mouse buttons and the pointer, as the host set them before the frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only six key codes here, unlike Unity's KeyCode, which lists every key.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27, Q = 113, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), wanted = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
        internal static Vector3 mousePositionValue;

        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>
        /// Changes only when the host sets it, unlike Unity, which reads the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get { return mousePositionValue; } }

        internal static void SetKey(KeyCode key, bool down)
        {
            if (down) wanted.Add(key); else wanted.Remove(key);
        }

        internal static void SetButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

        internal static void BeginFrame()
        {
            previous.Clear();
            previous.UnionWith(held);
            held.Clear();
            held.UnionWith(wanted);
        }

        internal static void ResetAll()
        {
            held.Clear();
            wanted.Clear();
            previous.Clear();
            mousePositionValue = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
    }
}
