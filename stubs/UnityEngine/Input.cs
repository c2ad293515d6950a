// Stand-in for the Unity engine: Input (mouse, keys), KeyCode and Cursor. There is no device here:
// the start's console sets the state through the stand-in-only calls below (SetMousePosition,
// PressKey). A change made between frames shows in the
// next frame: the frame loop calls Input.NextFrame() at the start of every frame, which turns the
// pending changes into this frame's Down/Up flags and clears last frame's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly object s_Lock = new object();
        static Vector3 s_MousePosition;
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        // Changes waiting for the next frame.
        static readonly List<KeyValuePair<KeyCode, bool>> s_Pending = new List<KeyValuePair<KeyCode, bool>>();
        // Taps: pressed for one frame, released at the start of the following one.
        static readonly HashSet<KeyCode> s_TapPending = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_TapActive = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { lock (s_Lock) return s_MousePosition; }
        }

        public static bool GetMouseButtonDown(int button) => GetKeyDown(MouseKey(button));
        public static bool GetMouseButtonUp(int button) => GetKeyUp(MouseKey(button));

        public static bool GetKeyDown(KeyCode key) { lock (s_Lock) return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { lock (s_Lock) return s_Up.Contains(key); }

        static KeyCode MouseKey(int button)
        {
            if (button < 0 || button > 6) throw new ArgumentException("Invalid mouse button index.");
            return KeyCode.Mouse0 + button;
        }

        // ---- stand-in only: the console drives these ----

        /// <summary>Stand-in only: the pointer position in screen pixels (y counts from the bottom).</summary>
        public static void SetMousePosition(float x, float y)
        {
            lock (s_Lock) s_MousePosition = new Vector3(x, y, 0f);
        }

        /// <summary>Stand-in only: the key goes down in the next frame and up in the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            lock (s_Lock)
            {
                s_Pending.Add(new KeyValuePair<KeyCode, bool>(key, true));
                s_TapPending.Add(key);
            }
        }

        /// <summary>
        /// Stand-in only, called by the frame loop at the start of each frame: clears last frame's
        /// Down/Up flags, releases last frame's taps, and applies the changes made since.
        /// </summary>
        public static void NextFrame()
        {
            lock (s_Lock)
            {
                s_Down.Clear();
                s_Up.Clear();
                foreach (KeyCode k in s_TapActive)
                {
                    if (s_Held.Remove(k)) s_Up.Add(k);
                }
                s_TapActive.Clear();
                foreach (var change in s_Pending)
                {
                    if (change.Value)
                    {
                        if (s_Held.Add(change.Key)) s_Down.Add(change.Key);
                    }
                    else if (s_Held.Remove(change.Key))
                    {
                        s_Up.Add(change.Key);
                    }
                }
                s_Pending.Clear();
                foreach (KeyCode k in s_TapPending) s_TapActive.Add(k);
                s_TapPending.Clear();
            }
        }

        /// <summary>Stand-in only: clears every key, button and the pointer (between tests).</summary>
        public static void Reset()
        {
            lock (s_Lock)
            {
                s_MousePosition = Vector3.zero;
                s_Held.Clear(); s_Down.Clear(); s_Up.Clear();
                s_Pending.Clear(); s_TapPending.Clear(); s_TapActive.Clear();
            }
        }

        /// <summary>
        /// Stand-in only (the engine does this inside GetKey(string)): a key from its name, either the
        /// KeyCode name ("Space", "Escape", "A", "Alpha1", "Mouse0") or the engine's input name
        /// ("space", "escape", "a", "1", "up", "left shift", "mouse 0", "enter"). Unknown names throw.
        /// </summary>
        public static KeyCode KeyFromName(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Input Key named: is unknown");
            string n = name.Trim();
            if (Enum.TryParse(n, true, out KeyCode k) && Enum.IsDefined(typeof(KeyCode), k) && !char.IsDigit(n[0]) && n[0] != '-')
                return k;
            string lower = n.ToLowerInvariant();
            if (lower.Length == 1 && lower[0] >= '0' && lower[0] <= '9') return KeyCode.Alpha0 + (lower[0] - '0');
            if (lower.StartsWith("[") && lower.EndsWith("]") && lower.Length == 3 && char.IsDigit(lower[1])) return KeyCode.Keypad0 + (lower[1] - '0');
            switch (lower)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
                case "esc": return KeyCode.Escape;
                case "back": return KeyCode.Escape;
            }
            string compact = lower.Replace(" ", "");
            if (Enum.TryParse(compact, true, out k) && Enum.IsDefined(typeof(KeyCode), k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    /// <summary>Key codes with the engine's numbers (the subset a PC keyboard and mouse give).</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Quote = 39,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Semicolon = 59,
        Equals = 61,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        BackQuote = 96,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106,
        K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116,
        U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260,
        Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287,
        F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
    }

    /// <summary>The mouse cursor: only its visibility, as plain state.</summary>
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
