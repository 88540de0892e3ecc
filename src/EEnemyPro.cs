/*
 * An enemy that carries an element and switches between alive and dead. Setting State runs
 * OnLifeOver or OnRevive only on a real change; these stop or restart patrolling, change drag and
 * gravity, drive the "Die" animation and resize the collider. On contact, elements are exchanged
 * through SetMyElementPro. A player named "BigPlayer" touching it more than killDistance above its
 * centre kills it and is bounced upward, while any other player contact with a living enemy kills
 * that player. Once it is dead, FixedUpdate probes for ground and IsGround switches drag between 0
 * in the air and 18 on the ground.
 */
using UnityEngine;

public class EEnemyPro : ElementProperty, AliveOrDie
{
    public float bounceForce;
    public Sprite dieSp;
    public Sprite aliveSp;

    AIPatrol aiPatrol;
    Animator anim;
    SpriteRenderer spRender;
    BoxCollider2D col;
    Rigidbody2D rb;

    LifeState state;
    LifeState initialState;
    public LifeState InitialState
    {
        get { return initialState; }
        set { initialState = value; }
    }

    public LifeState State
    {
        get { return state; }
        set
        {
            // Callbacks fire only on a change, Alive to Die or Die to Alive; setting the current
            // value again only stores it.
            if (state == LifeState.Alive)
            {
                if (value == LifeState.Die)
                    OnLifeOver();
            }
            if (state == LifeState.Die)
            {
                if (value == LifeState.Alive)
                    OnRevive();
            }
            state = value;
        }
    }

    public void OnLifeOver()
    {
        aiPatrol.enabled = false;
        rb.velocity = Vector2.zero;
        // The same drag that IsGround applies on the ground; the dead sprite is swapped in later
        // by OnDieAnimOver.
        rb.drag = 18;
        rb.gravityScale = 4;
        anim.SetBool("Die", true);
        col.offset = new Vector2(-0.1f, 0.15f);
        col.size = new Vector2(1.0f, 1.0f);
    }
    public void JumpLifeOver()
    {

    }

    public void OnRevive()
    {
        aiPatrol.enabled = true;
        spRender.sprite = aliveSp;
        rb.drag = 0;
        rb.gravityScale = 6.1f;
        anim.SetBool("Die", false);
        col.offset = new Vector2(-0.2f, 0);
        col.size = new Vector2(1.3f, 1.3f);
    }

    void Start() {

        InitialState = LifeState.Alive;
        State = LifeState.Alive;

        // Assigning through the property, not the field, lets the setter start the particles and
        // sound for the starting element.
        ElementPro = initialPro;

        aiPatrol = GetComponent<AIPatrol>();
        anim = GetComponent<Animator>();
        spRender = GetComponent<SpriteRenderer>();
        col = GetComponent<BoxCollider2D>();
        rb = GetComponent<Rigidbody2D>();
    }

    public float killDistance = 0.3f;
    public Transform groundDectataion;
    public LayerMask whatIsGround;

    bool isGround;
    public bool IsGround
    {
        get { return isGround; }
        set
        {
            isGround = value;
            if (!isGround)
            {
                // Drag is written only when it differs from the target value.
                if (rb.drag != 0)
                {
                    rb.drag = 0;
                }
            }
            else
            {
                if (rb.drag != 18)
                {
                    rb.drag = 18;
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Ground checks run only while dead, so a living enemy's drag is never changed here.
        if (state == LifeState.Die)
            IsGround = Physics2D.OverlapCircle(groundDectataion.position, 0.2f, whatIsGround);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        // Enemies exchange elements with each other whether this one is alive or dead.
        if (other.gameObject.tag == "Enemy")
        {
            SetMyElementPro(other.gameObject.GetComponent<ElementProperty>());
        }
        if (State == LifeState.Die)
        {
            if (other.gameObject.tag == "Player")
            {
                SetMyElementPro(other.gameObject.GetComponent<ElementProperty>());
            }
        }
        else
        {
            if (other.gameObject.tag == "Player")
            {
                if (other.gameObject.name == "BigPlayer")
                {
                    for (int i = 0; i < other.contacts.Length; i++)
                    {
                        // Example with the default 0.3: for an enemy at y = 1, a contact at y =
                        // 1.4 counts as a stomp and one at y = 1.2 does not.
                        if (other.contacts[i].point.y - transform.position.y > killDistance)
                        {
                            State = LifeState.Die;
                            ElementProperty elePro = other.gameObject.GetComponent<ElementProperty>();

                            // Calling the exchange both ways lets an element pass in either
                            // direction: a normal enemy takes the player's element, and a normal
                            // player takes the enemy's.
                            SetMyElementPro(elePro);
                            elePro.SetMyElementPro(this);

                            other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, bounceForce));

                            // Returning here stops the code below from killing the player after a
                            // stomp, and skips the remaining contact points.
                            return;
                        }
                    }
                }
                // Reached when the player is not BigPlayer or no contact point is high enough.
                other.gameObject.GetComponent<AliveOrDie>().State = LifeState.Die;
            }
        }
    }

    public void OnDieAnimOver()
    {
        spRender.sprite = dieSp;
    }
}
