using UnityEngine;

/// <summary>
/// Bump pad: when the parent body is rising faster than 0.2 and touches SmallPlayer, gives it one
/// upward kick.
/// </summary>
public class CollisionTrigger : MonoBehaviour
{
    public float upForce = 800;
    private Rigidbody2D rb;
    private bool hadTrigger;

    void Start()
    {
        rb = GetComponentInParent<Rigidbody2D>();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // hadTrigger limits the kick to once per contact; it is cleared only when SmallPlayer
        // leaves. Trigger messages reach a disabled script too, so enabled is checked here.
        if (!hadTrigger && enabled && other.name == "SmallPlayer")
        {
            if (rb.velocity.y > 0.2f)
            {
                other.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, upForce));
                hadTrigger = true;
                AudioManager.Instance.PlayAudio("collision");


                //成就
                //首次碰撞
                AchieveManager.Instance.NewAchievementGet(AchieveType.FirstCrash);
                //舔狗
                AchieveManager.Instance.AddCrashTimes();
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (hadTrigger && other.name == "SmallPlayer")
        {
            hadTrigger = false;
        }
    }

}
