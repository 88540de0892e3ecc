/*
 * Magnetic ball that starts with initialPro as its polarity and, on touching a Player or Ball,
 * takes or cancels polarity through SetMyMagPro. While grounded, it pushes against its velocity
 * with a force of 100, slowing until its horizontal speed falls to 0.1.
 */
using UnityEngine;

//磁力球的属性脚本
public class MBallPro : MagProperty
{
  
    void Start()
    {
        MagPro = initialPro;
        rb = GetComponent<Rigidbody2D>();
    }

    private Rigidbody2D rb;

    //脚底碰撞体的transform
    public Transform groundDectataion;
    //地面的layermask
    public LayerMask whatIsGround;
    //是否在地上
    private bool isGround;
    //每一帧判断是否在地上，如果是，对自身施加与速度方向相反的力实现缓慢减速
    void FixedUpdate()
    {
        isGround = Physics2D.OverlapCircle(groundDectataion.position, 0.12f, whatIsGround);
        if (isGround)
        {
            if (Mathf.Abs(rb.velocity.x) > 0.1f)
            {
                rb.AddForce(-rb.velocity.normalized * 100);

            }
        }
    }
    //碰到带磁力的物体或球吸附
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag=="Player"||other.gameObject.tag=="Ball")
        {
            SetMyMagPro(other.gameObject.GetComponent<MagProperty>());
            return;
        }


    }
}
