/*
 * Runs a stompable enemy's life cycle through the State setter: Alive to Die calls OnLifeOver and
 * Die to Alive calls OnRevive, while other assignments only store the value. Dying stops the
 * patrol, changes physics and collider size and starts the die animation, whose end event swaps in
 * the dead sprite. While dead, FixedUpdate checks for ground every physics step, and IsGround sets
 * drag to 0 in the air and 18 on the ground. A player collision kills either the enemy or the
 * player, depending on how far above the enemy the contact point lies.
 */
using UnityEngine;

public class EnemyPro : MonoBehaviour,AliveOrDie
{
    private LifeState state;

    private LifeState initialState;

    public LifeState State
    { 
        get=>state;
        // The field must still hold the old value here, because transitions are found by comparing
        // it with the new value before storing.
        set
        {
            //改变时产生不同的反应
            if (state == LifeState.Alive && value == LifeState.Die)
            {
                OnLifeOver();
            }
            if (state == LifeState.Die && value == LifeState.Alive)
            {
                OnRevive();
            }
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

    //初始化
    void Start()
    {
        InitialState = LifeState.Alive;
        State = LifeState.Alive;
        aiPatrol = GetComponent<AIPatrol>();
        anim = GetComponent<Animator>();
        spRender = GetComponent<SpriteRenderer>();
        col = GetComponent<BoxCollider2D>();
        rb= GetComponent<Rigidbody2D>();
        
    }

  


    private AIPatrol aiPatrol;
    private Animator anim;
    private SpriteRenderer spRender;
    private BoxCollider2D col;
    private Rigidbody2D rb;
    //死亡时的弹飞力
    public float bounceForce;
    //死亡时的图片
    public Sprite dieSp;
    //活着时的图片
    public Sprite aliveSp;

    //被踩后死亡，将移动停止，图像倒置，碰撞器状态改变
    public void OnLifeOver()
    {
       
      aiPatrol.enabled = false;
      rb.velocity = Vector2.zero;  
      rb.drag = 18;
      rb.gravityScale = 4;
      anim.SetBool("Die", true);
      col.offset = new Vector2(-0.1f, 0.15f);
        col.size=new Vector2(1,1);
    
        
    }

    //跳跃被踩死的时候
    public void JumpLifeOver()
    {
        
    }
    //敌人复活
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

    public float killDistance = 0.3f;
    //碰撞后，判断玩家是否踩在其身上，是就弹开玩家直接杀死敌人，不是就杀死玩家
    private void OnCollisionEnter2D(Collision2D other)
        {
           
        if(State==LifeState.Alive&&other.gameObject.tag=="Player")
            {
               
                if(other.gameObject.name=="BigPlayer")
                {
                    ContactPoint2D[] contacts = other.contacts;
                    for (int i = 0; i < contacts.Length; i++)
                    {
                        // Example: with killDistance 0.3 and the enemy at y 2.0, a contact at y
                        // 2.4 is a stomp (0.4 > 0.3) but one at y 2.2 is not; the first qualifying
                        // contact ends the loop.
                        if(contacts[i].point.y-transform.position.y>killDistance)
                        {
                            State = LifeState.Die;
                            other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, bounceForce));
                            return;
                        }
         
                    }
                }
                // This is reached for every non-stomping contact, including every contact with a
                // Player-tagged object not named BigPlayer.
                other.gameObject.GetComponent<AliveOrDie>().State = LifeState.Die;


            }
        }

    //是否在地上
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
 
    //是否在地上
    private bool isGround;
    //脚底碰撞体的transform
    public Transform groundDectataion;
    //地面的layermask
    public LayerMask whatIsGround;

    private void FixedUpdate()
    {
        if (state == LifeState.Die)
        {
            // Ground is polled only while dead, so the IsGround drag switching applies only to the
            // dead body.
            IsGround = Physics2D.OverlapCircle(groundDectataion.position, 0.2f, whatIsGround);
        }
    }

    //死亡动画播放完后调用这个事件
    public void OnDieAnimOver()
    {
        spRender.sprite = dieSp;
    }
}
