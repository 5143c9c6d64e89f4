// Part of the stand-in for the engine: keys held in each frame, with the default axes and buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        D,
        E,
        G,
        S,
        W,
        Space,
        Return,
        LeftShift,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        /// <summary>
        /// Names are parsed as enum names in any case, so "leftshift" works and "left shift"
        /// throws, whereas Unity takes its own key names such as "left shift" and "space".
        /// </summary>
        static KeyCode Key(string name)
        {
            if (name == null || !Enum.TryParse(name, true, out KeyCode key) || !Enum.IsDefined(key) || char.IsDigit(name[0]))
            {
                throw new ArgumentException("Input Key named: " + name + " is unknown");
            }
            return key;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey(Key(name));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(Key(name));
        }

        static bool Any(HashSet<KeyCode> keys, KeyCode[] of)
        {
            return Array.Exists(of, keys.Contains);
        }

        static KeyCode[] Button(string name)
        {
            switch (name)
            {
                case "Jump": return new[] { KeyCode.Space };
                case "Submit": return new[] { KeyCode.Return, KeyCode.Space };
                default: throw new ArgumentException("Input Button " + name + " is not setup.");
            }
        }

        public static bool GetButton(string name)
        {
            return Any(held, Button(name));
        }

        public static bool GetButtonDown(string name)
        {
            KeyCode[] keys = Button(name);
            return Any(held, keys) && !Any(before, keys);
        }

        /// <summary>Raw, with no smoothing: -1, 0 or 1.</summary>
        public static float GetAxis(string name)
        {
            switch (name)
            {
                case "Horizontal": return Axis(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow);
                case "Vertical": return Axis(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow);
                default: throw new ArgumentException("Input Axis " + name + " is not setup.");
            }
        }

        static float Axis(KeyCode less1, KeyCode less2, KeyCode more1, KeyCode more2)
        {
            return (GetKey(more1) || GetKey(more2) ? 1 : 0) - (GetKey(less1) || GetKey(less2) ? 1 : 0);
        }
    }
}
