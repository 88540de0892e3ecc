/*
 * A body that starts and stays dead but still carries an element, which it exchanges with any
 * player or enemy it touches through SetMyElementPro. Each physics step probes a 0.2-radius circle
 * at groundDectataion against whatIsGround. IsGround then sets drag to 18 on the ground and 0 in
 * the air. The AliveOrDie callbacks are empty.
 */
using UnityEngine;

public class EEnemybodyPro : ElementProperty, AliveOrDie {
    public Transform groundDectataion;

    public LayerMask whatIsGround;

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
        // Stored without callbacks, so changing it has no side effects here.
        set { state = value; }
    }

    bool isGround;
    public bool IsGround
    {
        get { return isGround; }
        set
        {
            isGround = value;
            // Drag is written only when it differs from the target value.
            if (!isGround)
            {
                if (rb.drag != 0f)
                {
                    rb.drag = 0f;
                }
            }
            else
            {
                if (rb.drag != 18f)
                {
                    rb.drag = 18f;
                }
            }
        }
    }

    void Start()
    {

        ElementPro = initialPro;

        InitialState = LifeState.Die;
        State = LifeState.Die;
        rb = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy")
        {
            SetMyElementPro(other.gameObject.GetComponent<ElementProperty>());
        }
    }

    void FixedUpdate()
    {
        IsGround = Physics2D.OverlapCircle(groundDectataion.position, 0.2f, whatIsGround);
    }

    public void OnLifeOver()
    {
        
    }

    public void JumpLifeOver()
    {
    }

    public void OnRevive()
    {
    }
}
