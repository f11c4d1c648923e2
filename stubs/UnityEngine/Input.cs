// Part of the Unity engine stand-in: Input (state fed by the host, applied at each frame).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
        static List<KeyValuePair<int, bool>> queued = new List<KeyValuePair<int, bool>>();
        static Vector3 queuedPosition;
        const int Mouse = 1000;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) { return held.Contains(Mouse + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(Mouse + button); }
        /// <summary>
        /// Internal here, so game code cannot call it, unlike Unity's public
        /// Input.GetMouseButtonUp.
        /// </summary>
        internal static bool GetMouseButtonUp(int button) { return up.Contains(Mouse + button); }
        public static bool GetKey(KeyCode key) { return held.Contains((int)key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains((int)key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains((int)key); }

        internal static void Queue(KeyCode key, bool press) { queued.Add(new KeyValuePair<int, bool>((int)key, press)); }

        internal static void QueueMouse(int button, Vector2 position, bool press)
        {
            queued.Add(new KeyValuePair<int, bool>(Mouse + button, press));
            queuedPosition = position;
        }

        internal static void Apply()
        {
            down.Clear();
            up.Clear();
            mousePosition = queuedPosition;
            foreach (KeyValuePair<int, bool> e in queued)
                if (e.Value ? held.Add(e.Key) : held.Remove(e.Key)) (e.Value ? down : up).Add(e.Key);
            queued.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); queued.Clear();
            mousePosition = queuedPosition = Vector3.zero;
        }
    }
}
