/*
 * Holds an isAppear flag, read by MainUI's staff toggle; Start clears it, and the two setters
 * change it.
 */
using UnityEngine;

public class SetBtnState : MonoBehaviour {
    public bool isAppear { get; set; }

    void Start () {
        isAppear = false;
	}

    public void SetStateTrue()
    {
        isAppear = true;
    }

    public void SetStateFalse()
    {
        isAppear = false;
    }
}
