// Stand-in for the Unity engine: Input (keys, buttons, axes, mouse and touches, all set by the host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum TouchPhase { Began = 0 }

    // The host has no touch screen: there are never any touches.
    public struct Touch {
        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public static class Input {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly Dictionary<string, KeyCode[]> buttonKeys = new Dictionary<string, KeyCode[]> {
            { "Fire1", new[] { KeyCode.LeftControl, KeyCode.Mouse0 } }, { "Fire2", new[] { KeyCode.LeftAlt, KeyCode.Mouse1 } },
            { "Jump", new[] { KeyCode.Space } },
        };

        // The host has no mouse: the pointer stays at the screen's corner.
        public static Vector3 mousePosition { get; }
        static readonly Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        static KeyCode[] KeysOf(string button) { return buttonKeys.TryGetValue(button, out var k) ? k : new KeyCode[0]; }
        /// <summary>
        /// Unknown names give false here unless the host has set them. Unity throws for a button
        /// that is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName) || KeysOf(buttonName).Any(GetKey); }

        public static float GetAxis(string axisName) {
            if (axisName == "Horizontal") return Dir(KeyCode.RightArrow, KeyCode.D) - Dir(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return Dir(KeyCode.UpArrow, KeyCode.W) - Dir(KeyCode.DownArrow, KeyCode.S);
            // Unknown axis names give 0 here, and keys give -1, 0 or 1 at once. Unity throws for
            // an axis that is not set up and smooths keyboard axes over several frames.
            return 0f;
        }
        static float Dir(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }

        static bool TryParse(string name, out KeyCode key) {
            return Enum.TryParse(name.Replace(" ", ""), true, out key) && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(name[0]);
        }

        // ---- the host's part ----
        internal static void SetKey(string name, bool held) {
            if (TryParse(name, out var k)) {
                if (held && keys.Add(k)) nextDown.Add(k);
                else if (!held) keys.Remove(k);
            } else if (held) buttons.Add(name);
            else buttons.Remove(name);
        }
        // Key presses since the last frame count as down during this frame only.
        internal static void NewFrame() { keysDown = nextDown; nextDown = new HashSet<KeyCode>(); }
        internal static void Reset() {
            keys.Clear(); buttons.Clear();
            nextDown.Clear();
            NewFrame();
        }
    }

    public enum KeyCode {
        None = 0, Space = 32, Alpha8 = 56, A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Mouse0 = 323, Mouse1,
    }
}
