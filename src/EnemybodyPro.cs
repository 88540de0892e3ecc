/*
 * Represents an enemy body that starts in the Die state and stays there on its own, since the
 * State setter only stores the value and the life-cycle hooks are empty. Each physics step it
 * checks a 0.2-radius circle at its ground detector, and IsGround sets drag to 18 on the ground
 * and 0 in the air.
 */
using UnityEngine;

//用于让活着的敌人以被搬起的方式运动
public class EnemybodyPro : MonoBehaviour,AliveOrDie
{
    private LifeState state;

    private LifeState initialState;

    public LifeState State
    { 
        get => state;
        set
        {
            state = value;
        }
    }

    public LifeState InitialState { 
        get => initialState;
        set
        {
            initialState = value;
        }

    }

    void Start()
    {
        // Because it starts as Die, the platform carries it by direct parenting and portals let it
        // pass.
        InitialState = LifeState.Die;
        State = LifeState.Die;
  
        rb = GetComponent<Rigidbody2D>();
       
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


    private Rigidbody2D rb;

    public bool IsGround { get => isGround; set { 
            isGround = value; 
            if(isGround==false)
            {
                if (rb.drag != 0)
                    rb.drag = 0;
            }
            else
            {
                if (rb.drag != 18)
                    rb.drag = 18;
            }
        } }
 
    private bool isGround;
    public Transform groundDectataion;
    public LayerMask whatIsGround;

    private void FixedUpdate()
    {
            IsGround = Physics2D.OverlapCircle(groundDectataion.position, 0.2f, whatIsGround);      
    }

}
