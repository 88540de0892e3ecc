// Stand-in for Easy Touch Controls' ETCInput: the on-screen sticks and buttons, a device whose state the host sets.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
    // The frame in which a button's last press or release shows as "down" or "up".
    static readonly Dictionary<string, int> changeFrame = new Dictionary<string, int>();

    public static float GetAxis(string axisName)
    {
        return axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static bool GetButton(string buttonName)
    {
        return buttons.TryGetValue(buttonName, out bool pressed) && pressed;
    }

    public static bool GetButtonDown(string buttonName)
    {
        return GetButton(buttonName) && Changed(buttonName);
    }

    public static bool GetButtonUp(string buttonName)
    {
        return !GetButton(buttonName) && Changed(buttonName);
    }

    // Host side.
    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }

    // A change made before a frame (or during one) shows in the next frame only.
    public static void SetButton(string buttonName, bool pressed)
    {
        if (GetButton(buttonName) == pressed) return;
        buttons[buttonName] = pressed;
        changeFrame[buttonName] = Time.frameCount + 1;
    }

    public static void Reset()
    {
        axes.Clear();
        buttons.Clear();
        changeFrame.Clear();
    }

    static bool Changed(string buttonName)
    {
        return changeFrame.TryGetValue(buttonName, out int frame) && frame == Time.frameCount;
    }
}
