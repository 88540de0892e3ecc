using UnityEngine;

/// <summary>
/// Main camera of a level: stays centred between the players and widens from its own size up to
/// m_MaxSize to keep them both in view.
/// </summary>
public class CameraController : MonoBehaviour
{
    public float m_MaxSize;

    // Room kept between a player and the edge of the view.
    private const float margin = 2f;
    private Camera cam;
    private float minSize;

    void Start()
    {
        cam = GetComponent<Camera>();
        minSize = cam.orthographicSize;
    }

    void LateUpdate()
    {
        GameObject[] player = GameManager.Instance.player;
        Vector3 min = player[0].transform.position;
        Vector3 max = min;
        for (int i = 1; i < player.Length; i++)
        {
            Vector3 pos = player[i].transform.position;
            min = new Vector3(Mathf.Min(min.x, pos.x), Mathf.Min(min.y, pos.y), 0);
            max = new Vector3(Mathf.Max(max.x, pos.x), Mathf.Max(max.y, pos.y), 0);
        }
        transform.position = new Vector3((min.x + max.x) / 2, (min.y + max.y) / 2, transform.position.z);

        // Half the spread, the width turned into a height through the aspect; clamped exactly to
        // m_MaxSize, which PlayerInvisible compares against.
        float size = Mathf.Max((max.y - min.y) / 2, (max.x - min.x) / 2 / cam.aspect) + margin;
        cam.orthographicSize = Mathf.Clamp(size, minSize, m_MaxSize);
    }
}
