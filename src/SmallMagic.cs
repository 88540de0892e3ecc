/*
 * Moves the small player while the big player's magic is on. The small player steers its own
 * velocity from the SmallHor and SmallVer axes, with gravity and normal control off, and is
 * carried by the big player's motion. A line drawn from the big player points at it and stretches
 * with distance. Going past maxR ends the magic. Event handlers set up and undo gravity, control,
 * animation, the line and parenting.
 */
using UnityEngine;

public class SmallMagic : MonoBehaviour
{
    public Transform bigTrans;
    public Transform magicLine;

    private PlayerController playerCon;
    private Rigidbody2D rb2d;
    private Animator anim;
    public BigMagic bigMagic { get; set; }

    /// <summary>
    /// radius starts at 3 and is then set by CountDir on each magic frame.
    /// </summary>
    private float radius = 3;
    public float maxR = 7;
    private float angle;
    private Vector3 radiusVec = Vector3.zero;
    private Vector3 tangenVec = Vector3.zero;

    public float maxSpeed = 2f;
    private float hor;
    private float ver;
    private Vector3 bigLastPos = Vector3.zero;
    private Vector3 bigLastLocalPos = Vector3.zero;
    private bool bigHasParent;

    void Start()
    {
        playerCon = GetComponent<PlayerController>();
        bigMagic = bigTrans.GetComponentInChildren<BigMagic>();
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        bigMagic.BecomeMagicEvent += OnMagicBegin;
        bigMagic.MagicDisappearEvent += OnMagicDisappear;
    }


    void Update()
    {
        if (bigMagic.IsInMagic)
        {
            // Each axis is scaled by maxSpeed, so full tilt with 2 moves at 2 units per second.
            hor = ETCInput.GetAxis("SmallHor") * maxSpeed;
            ver = ETCInput.GetAxis("SmallVer") * maxSpeed;
            CountDir();
            MagicLineAnim();
            rb2d.velocity = new Vector2(hor, ver);

            // Equal local and world positions are taken to mean the big player has no parent. In
            // that case the small player is carried by the big player's world movement since the
            // last LateUpdate.
            if (bigTrans.localPosition == bigTrans.position)
            {
                transform.position += (bigTrans.position - bigLastPos);
                if(bigHasParent) bigHasParent = false;
            }
            else
            {
                // On the first parented frame the baseline resets to the current local position,
                // so an old value cannot cause a jump. After that, the small player follows the
                // big player's movement relative to the parent.
                if (!bigHasParent)
                {
                    bigHasParent = true;
                    bigLastLocalPos = bigTrans.localPosition;
                }
                transform.position += (bigTrans.localPosition - bigLastLocalPos);
            }
            // With maxR 7, a distance of 7.5 ends the magic; this uses the radius CountDir
            // measured earlier in the same frame.
            if (radius > maxR)
            {
                bigMagic.IsInMagic = false;
            }
            // If the big player has lost its parent, the small player is detached as well.
            if(bigTrans.parent == null && transform.parent != null)
            {
                transform.parent = null;
            }
        }
        else if(bigTrans.parent == null)
        {
            if (bigHasParent)
            {
                bigHasParent = false;
            }
        }
        else if (!bigHasParent)
        {
            bigHasParent = true;
        }
    }

    void LateUpdate()
    {
        // These values are saved after every Update, so the next frame's carry covers exactly one
        // frame of the big player's motion.
        bigLastPos = bigTrans.position;
        bigLastLocalPos = bigTrans.localPosition;
    }

    void CountDir()
    {
        //半径向量
        radiusVec = (transform.position - bigTrans.position).normalized;
        // Subtracting 90 degrees points the line's local up axis at the small player: radiusVec
        // (1,0) gives -90.
        angle = Mathf.Atan2(radiusVec.y, radiusVec.x) * 180 / Mathf.PI - 90;
        radius = (transform.position - bigTrans.position).magnitude;
    }

    void MagicLineAnim()
    {
        magicLine.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
        // The line's y-scale is radius over maxR: radius 3.5 with maxR 7 gives 0.5, and it reaches
        // 1 where the tether breaks.
        magicLine.localScale = new Vector3(1, radius / maxR, 1);
    }

    private void OnMagicBegin()
    {
        rb2d.gravityScale = 0f;
        playerCon.CanControl = false;
        anim.enabled = false;
        magicLine.gameObject.SetActive(true);

        // Resetting here keeps movement from before the magic started out of the first carry.
        bigLastPos = bigTrans.position;

        AudioManager.Instance.PlayAudio("Magic");

        if (bigTrans.parent != null) 
        {
            transform.parent = bigTrans.parent;
        }
    }

    private void OnMagicDisappear()
    {
        // Gravity returns to the fixed 6.1, not to whatever it was before the magic began.
        rb2d.gravityScale = 6.1f;
        playerCon.CanControl = true;
        anim.enabled = true;
        magicLine.gameObject.SetActive(false);

        if(transform.parent != null)
        {
            transform.parent = null;
        }
    }
}
