// Stand-in for UnityEngine.Input (Unity engine): the host sets the pointer and keys for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, K, P }

    public static class Input
    {
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; }
        /// <summary>
        /// The button argument is ignored here, while Unity reports each mouse button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void SetPointer(Vector3 screenPosition, bool down)
        {
            mousePosition = screenPosition;
            held = down;
        }

        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            wasHeld = held;
            keys.Clear();
        }
    }
}
