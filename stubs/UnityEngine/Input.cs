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
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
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
            lock (s_Lock) s_TapPending.Add(key);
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
                foreach (KeyCode k in s_TapActive) s_Up.Add(k);
                s_TapActive.Clear();
                foreach (KeyCode k in s_TapPending) { s_Down.Add(k); s_TapActive.Add(k); }
                s_TapPending.Clear();
            }
        }

        /// <summary>Stand-in only: clears every key, button and the pointer (between tests).</summary>
        public static void Reset()
        {
            lock (s_Lock)
            {
                s_MousePosition = Vector3.zero;
                s_Down.Clear(); s_Up.Clear();
                s_TapPending.Clear(); s_TapActive.Clear();
            }
        }

        /// <summary>
        /// Stand-in only (the engine does this inside GetKey(string)): a key from its name, either the
        /// KeyCode name ("Escape", "Alpha1", "Mouse0") or the engine's input name
        /// ("escape", "1", "[1]", "up", "mouse 0", "enter"). Unknown names throw.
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

    /// <summary>Key codes with the engine's numbers: the mouse button the code reads and the keys
    /// KeyFromName gives by their console names (escape, enter, digits, keypad digits, arrows).</summary>
    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260,
        Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
    }

    /// <summary>The mouse cursor: only its visibility, as plain state.</summary>
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
