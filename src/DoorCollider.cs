/*
 * Turns the BoxCollider2D off while a door is open and on when it closes; both calls do nothing
 * without a collider.
 */
using UnityEngine;

public class DoorCollider : MonoBehaviour {

    BoxCollider2D col;

	void Start () {
        col = GetComponent<BoxCollider2D>();
	}

    public void OnDoorOpen()
    {
        if (col != null)
            col.enabled = false;
    }

    public void OnDoorClose()
    {
        if (col != null)
            col.enabled = true;
    }
}
