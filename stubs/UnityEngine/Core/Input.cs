// Stand-in for the Unity engine: Input (axes, keys, mouse, touches set by the host for the next frames).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            down.UnionWith(pressed);
            up.UnionWith(released);
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            pressed.Clear();
            released.Clear();
            down.Clear();
            up.Clear();
            touchList = new Touch[0];
            mousePosition = Vector3.zero;
        }

        public static Touch GetTouch(int index) => touchList[index];
        /// <summary>
        /// An axis the host never set reads as 0 in this stub. Unity throws ArgumentException for
        /// an axis that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// This returns the same stored value as GetAxis, with no separate raw value.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        /// <summary>
        /// An unknown key name becomes KeyCode.None, so the string overloads return false where
        /// Unity throws ArgumentException. Names that Unity accepts, such as "up" or "[1]", also
        /// fall to None here.
        /// </summary>
        static KeyCode Parse(string name)
        {
            name = name.Replace(" ", "");
            return name.Length == 1 && char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0')
                : System.Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
        }
    }
}
