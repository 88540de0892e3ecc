using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pressure plate: On while at least one player, enemy or ball is on it, Off when the last one
/// leaves; its partners take the same state.
/// </summary>
public class Trigger : OnOff
{
    // True from the first body's arrival until the last one leaves.
    public bool isOn;

    private List<Collider2D> bodies = new List<Collider2D>();

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Enemy" || other.tag == "Ball")
        {
            if (!bodies.Contains(other))
                bodies.Add(other);
            Press(true);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (bodies.Remove(other) && bodies.Count == 0)
            Press(false);
    }

    // TPlayerPro hides its trigger with bodies still on it; it starts empty when shown again.
    void OnDisable()
    {
        bodies.Clear();
        isOn = false;
    }

    void Press(bool tf)
    {
        isOn = tf;
        State = tf ? Status.On : Status.Off;
        for (int i = 0; i < otherOnOff.Count; i++)
        {
            otherOnOff[i].State = state;
        }
    }
}
