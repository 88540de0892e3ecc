using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switch that opens its portals when On and closes them when Off; a portal is open while its
/// BoxCollider2D is enabled.
/// </summary>
public class PortalSwitch : Switch
{
    public List<GameObject> portal;

    // The state before the last change.
    public Status LastState { get; set; }

    // OnStateChange runs before state is updated, so state still holds the old value here.
    protected override void OnAndOpen()
    {
        LastState = state;
        base.OnAndOpen();
        SetPortal(true);
    }

    protected override void OffAndClose()
    {
        LastState = state;
        base.OffAndClose();
        SetPortal(false);
    }

    public void EnableAllPortal()
    {
        SetPortal(true);
    }

    void SetPortal(bool tf)
    {
        for (int i = 0; i < portal.Count; i++)
        {
            portal[i].GetComponent<BoxCollider2D>().enabled = tf;
        }
    }
}
