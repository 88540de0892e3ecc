/*
 * Holds a field that, while a non-normal owner holds the "BigMagic" button, gathers tagged bodies
 * entering its trigger and pushes or pulls them each frame. Releasing the button hides the field,
 * slows those bodies and forgets them. Setting IsInMagic raises BecomeMagicEvent or
 * MagicDisappearEvent, which SmallMagic also listens to. Starting magic hides the field and blocks
 * both jumping and the collision kick; ending it lets them work again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Magnet field around a player: while the button is held, pushes or pulls every player or ball
/// tagged inside its trigger; a normal-property owner instead tethers the other player.
/// </summary>
public class BigMagic : MonoBehaviour
{
    public CollisionTrigger colTrigger;
    public Transform smallTrans;
    public BecomeMagic BecomeMagicEvent;
    public MagicDisappear MagicDisappearEvent;
    public float magForce = 600;
    private bool isInMagic;
    private MagProperty magProperty;

    private Dictionary<string, GameObject> magDic;
    private SpriteRenderer spRender;
    private CircleCollider2D col;
    private PlayerController playerCon;
    private Animator anim;

    public bool IsInMagic
    {
        get { return isInMagic; }
        // The event is raised even when the value does not change, and it fires before isInMagic
        // is stored, so a handler that reads IsInMagic still sees the old value.
        set { 
                if(value == true)
                {
                    if (BecomeMagicEvent != null)
                        BecomeMagicEvent();
                }
                else
                {
                    if (MagicDisappearEvent != null)
                        MagicDisappearEvent();
                }
            isInMagic = value;
        }
    }

    /// <summary>
    /// canMagic gates all of Update; Awake sets it true.
    /// </summary>
    public bool canMagic { get; set; }
    /// <summary>
    /// Awake copies the starting isInMagic here.
    /// </summary>
    public bool saveIsInMagic { get; set; }

    public delegate void BecomeMagic();
    public delegate void MagicDisappear();


    void Awake()
    {
        magProperty = GetComponentInParent<MagProperty>();
        magDic = new Dictionary<string, GameObject>();
        spRender = GetComponent<SpriteRenderer>();
        col = GetComponent<CircleCollider2D>();
        playerCon = GetComponentInParent<PlayerController>();
        anim = GetComponent<Animator>();


        // The field starts hidden and without a collider, so nothing is gathered until the button
        // is first held.
        MagicTriggerEnable(false);

        // These handlers are added first, so they run before any handler added later, such as
        // SmallMagic's in its Start.
        BecomeMagicEvent += OnMagicBegin;
        MagicDisappearEvent += OnMagicDisappear;
        saveIsInMagic = isInMagic;
        canMagic = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (canMagic) {
            // A normal owner only ends the tether here; starting it is left to other code setting
            // IsInMagic.
            if (magProperty.MagPro == Mag.normal)
            {
                if (IsInMagic && ETCInput.GetButtonDown("BigMagic"))
                {
                    IsInMagic = false;
                }
            }
            else
            {
                if (ETCInput.GetButton("BigMagic"))
                {
                    // While the button is held, the sprite, collider and animator are switched on
                    // again every frame.
                    MagicTriggerEnable(true);
                    MagneticForce();
                }
                else if (ETCInput.GetButtonUp("BigMagic"))
                {
                    MagicTriggerEnable(false);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag  == "Player" || other.tag == "Ball")
        {
            // Entries are keyed by GameObject name, so two objects that share a name count as one.
            if (!magDic.ContainsKey(other.name))
            {
                magDic.Add(other.name, other.gameObject);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Ball")
        {
            if (magDic.ContainsKey(other.name))
            {
                magDic.Remove(other.name);
                // A body leaving the field keeps 40% of its velocity, so a speed of 10 drops to 4.
                other.GetComponent<Rigidbody2D>().velocity *= 0.4f;
            }
        }
    }

    public void MagicTriggerEnable(bool tf)
    {
        spRender.enabled = tf;
        col.enabled = tf;
        anim.enabled = tf;
        if (tf == false)
        {
            // Disabling slows every gathered body and clears the set; if the set is empty, it only
            // hides the field.
            foreach(var go in magDic.Values)
            {
                go.GetComponent<Rigidbody2D>().velocity *= 0.4f;
            }
            if(magDic.Count > 0)
            {
                magDic.Clear();
            }
        }
    }

    private void OnMagicBegin()
    {
        MagicTriggerEnable(false);
        playerCon.CanJump = false;
        colTrigger.enabled = false;
    }

    private void OnMagicDisappear()
    {
        playerCon.CanJump = true;
        colTrigger.enabled = true;
    }

    private void MagneticForce()
    {
        foreach (var go in magDic.Values)
        {
            MagProperty goPro = go.GetComponent<MagProperty>();
            // Bodies with the normal property ignore the field.
            if(goPro.MagPro != Mag.normal)
            {
                // This is a unit vector from the body toward the field centre, so with no flip the
                // force pulls the body in.
                Vector2 dir = (transform.position - go.transform.position).normalized;
                if (go.tag == "Ball")
                {
                    // Balls get five times the force: with magForce 600, that is 3000.
                    dir *= 5f;
                }

                // A matching property reverses the direction, so like poles push away and unlike
                // poles pull in.
                if (go.GetComponent<MagProperty>().MagPro == magProperty.MagPro)
                    dir *= -1.0f;

                go.GetComponent<Rigidbody2D>().AddForce(dir * magForce);
            }
        }
    }

}
