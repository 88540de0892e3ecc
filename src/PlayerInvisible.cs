using UnityEngine;

public class PlayerInvisible : MonoBehaviour
{
    private Camera mainCam;
    private CameraController camCon;

    void Start()
    {
        mainCam = Camera.main;
        camCon = mainCam.GetComponent<CameraController>();
    }

    void OnBecameInvisible()
    {
        // Death counts only when the camera is zoomed out exactly to m_MaxSize, so leaving view
        // while zoomed in is ignored.
        if (mainCam != null && mainCam.orthographicSize == camCon.m_MaxSize)
        {
            AliveOrDie lifeCon = GetComponentInParent<AliveOrDie>();
            if (lifeCon != null)
            {
                lifeCon.State = LifeState.Die;
            }
        }
    }

}
