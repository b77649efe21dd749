// Stand-in for the Unity engine: the keyboard and mouse, pressed and released by the program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, Mouse0 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

        /// <summary>True during the first frame after the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>The default axes: A/D and the arrows, W/S and the arrows.</summary>
        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow),
            "Vertical" => Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow),
            _ => throw new ArgumentException($"Input Axis {axisName} is not setup."),
        };

        static float Axis(KeyCode key, KeyCode arrow) => held.Contains(key) || held.Contains(arrow) ? 1f : 0f;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }
}
