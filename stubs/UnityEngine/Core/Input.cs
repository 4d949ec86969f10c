// Stand-in for the Unity engine (not the real engine): keyboard/mouse input fed by the host (EngineHost.PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263,
        Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
        KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();   // pressed by the host, down next frame
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();      // down during this frame
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();        // released at the start of this frame

        internal static void Press(KeyCode key) { lock (pressed) pressed.Add(key); }

        /// <summary>Start of a frame: keys released last frame go up, keys pressed by the host go down.</summary>
        internal static void BeginFrame()
        {
            up.Clear();
            foreach (KeyCode k in down) up.Add(k);
            down.Clear();
            lock (pressed)
            {
                foreach (KeyCode k in pressed) { down.Add(k); up.Remove(k); }
                pressed.Clear();
            }
        }

        internal static void Clear()
        {
            lock (pressed) pressed.Clear();
            down.Clear();
            up.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// True only in the one frame after the host's press, just like GetKeyDown; Unity's GetKey
        /// stays true every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// As with GetKey, true for that one frame only, while Unity keeps reporting a held button.
        /// </summary>
        public static bool GetMouseButton(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        /// <summary>
        /// Same as anyKeyDown here; Unity's anyKey stays true while any key is held.
        /// </summary>
        public static bool anyKey { get { return down.Count > 0; } }
        public static int touchCount { get { return 0; } }
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch realClock = System.Diagnostics.Stopwatch.StartNew();
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Same value as deltaTime here, and unscaledTime below equals time; in Unity each pair
        /// differs whenever timeScale is not 1.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
        public static float unscaledTime { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)realClock.Elapsed.TotalSeconds; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }
        /// <summary>
        /// Fixed at 96, whereas Unity reports the display's value.
        /// </summary>
        public static float dpi { get { return 96f; } }
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// The new size shows at once here, while Unity applies a resolution change only when the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public struct LayerMask
    {
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { LayerMask m = new LayerMask(); m.mask = i; return m; }

        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        static void Builtin()
        {
            layers["Default"] = 0; layers["TransparentFX"] = 1; layers["Ignore Raycast"] = 2; layers["Water"] = 4; layers["UI"] = 5;
        }

        /// <summary>
        /// The engine reads names from the project's layer table; the stand-in has no table, so a new name takes the
        /// next free user layer (8..31) and keeps it. Returns -1 when all 32 are used.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            lock (layers)
            {
                if (layers.Count == 0) Builtin();
                int n;
                if (layers.TryGetValue(layerName, out n)) return n;
                int next = 8 + layers.Count - 5;
                if (next > 31) return -1;
                layers[layerName] = next;
                return next;
            }
        }

        public static string LayerToName(int layer)
        {
            lock (layers)
            {
                if (layers.Count == 0) Builtin();
                foreach (KeyValuePair<string, int> kv in layers) if (kv.Value == layer) return kv.Key;
            }
            return "";
        }

        internal static void Clear() { lock (layers) layers.Clear(); }
    }
}
