// Stand-in for the Unity engine (UnityEngine): virtual buttons and axes, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // For each button: whether it is held, and the frame in which it last changed.
        static readonly Dictionary<string, (bool held, int frame)> buttons = new Dictionary<string, (bool, int)>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButton(string buttonName) => buttons.TryGetValue(buttonName, out var b) && b.held;

        public static bool GetButtonDown(string buttonName) => buttons.TryGetValue(buttonName, out var b) && b.held && b.frame == Time.frameCount;

        public static bool GetButtonUp(string buttonName) => buttons.TryGetValue(buttonName, out var b) && !b.held && b.frame == Time.frameCount;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

        // Host: a change made before a frame counts as down (or up) in that frame only.
        public static void SetButton(string buttonName, bool pressed)
        {
            if (GetButton(buttonName) != pressed)
                buttons[buttonName] = (pressed, Time.frameCount + 1);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void Clear()
        {
            buttons.Clear();
            axes.Clear();
        }
    }
}
