using UnityEngine;

/// <summary>
/// Switch pressed by a player, enemy or ball landing on it: each arrival toggles it, and its
/// partners take the new state.
/// </summary>
public class Switch : OnOff
{
    protected void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Enemy" || other.tag == "Ball")
        {
            ShiftState();
            // Partners are set after the change, not from OnAndOpen, so linked switches don't set
            // each other back and forth.
            for (int i = 0; i < otherOnOff.Count; i++)
            {
                otherOnOff[i].State = state;
            }
        }
    }
}
