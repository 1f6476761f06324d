// Stand-in for the Unity engine: Input (keys, buttons, axes, mouse and touches, all set by the host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    // Setters are the host's part (Unity's Touch is read-only).
    public struct Touch {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static HashSet<string> buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>(), nextButtonsDown = new HashSet<string>(), nextButtonsUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, KeyCode[]> buttonKeys = new Dictionary<string, KeyCode[]> {
            { "Fire1", new[] { KeyCode.LeftControl, KeyCode.Mouse0 } }, { "Fire2", new[] { KeyCode.LeftAlt, KeyCode.Mouse1 } },
            { "Fire3", new[] { KeyCode.LeftCommand, KeyCode.Mouse2 } }, { "Jump", new[] { KeyCode.Space } },
            { "Submit", new[] { KeyCode.Return } }, { "Cancel", new[] { KeyCode.Escape } },
        };

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
        public static bool anyKey { get { return keys.Count > 0 || buttons.Count > 0; } }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0; } }

        static KeyCode[] KeysOf(string button) { return buttonKeys.TryGetValue(button, out var k) ? k : new KeyCode[0]; }
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName) || KeysOf(buttonName).Any(GetKey); }
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName) || KeysOf(buttonName).Any(GetKeyDown); }
        public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName) || KeysOf(buttonName).Any(GetKeyUp); }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static float GetAxis(string axisName) {
            if (axes.TryGetValue(axisName, out var v)) return v;
            if (axisName == "Horizontal") return Dir(KeyCode.RightArrow, KeyCode.D) - Dir(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return Dir(KeyCode.UpArrow, KeyCode.W) - Dir(KeyCode.DownArrow, KeyCode.S);
            return 0f;
        }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        static float Dir(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

        static KeyCode Parse(string name) { return TryParse(name, out var k) ? k : KeyCode.None; }
        static bool TryParse(string name, out KeyCode key) {
            return Enum.TryParse(name.Replace(" ", ""), true, out key) && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(name[0]);
        }

        // ---- the host's part ----
        internal static void SetKey(string name, bool held) {
            if (TryParse(name, out var k)) {
                if (held && keys.Add(k)) nextDown.Add(k);
                else if (!held && keys.Remove(k)) nextUp.Add(k);
            } else if (held && buttons.Add(name)) nextButtonsDown.Add(name);
            else if (!held && buttons.Remove(name)) nextButtonsUp.Add(name);
        }
        // Key and button presses since the last frame count as down (or up) during this frame only.
        internal static void NewFrame() {
            keysDown = nextDown; keysUp = nextUp; nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
            buttonsDown = nextButtonsDown; buttonsUp = nextButtonsUp; nextButtonsDown = new HashSet<string>(); nextButtonsUp = new HashSet<string>();
        }
        internal static void Reset() {
            keys.Clear(); buttons.Clear(); axes.Clear();
            nextDown.Clear(); nextUp.Clear(); nextButtonsDown.Clear(); nextButtonsUp.Clear();
            NewFrame();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public enum KeyCode {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3,
    }
}
