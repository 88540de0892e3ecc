/*
 * Pickup base class: on player contact it marks itself picked and hides both sprite and collider.
 * ChangeState applies State to both, so setting State back to true and calling it restores the
 * pickup.
 */
using UnityEngine;

//是否可拾取
public class PickObject : MonoBehaviour
{
  public bool State { get; set; }

    //记录初始状态
    public bool saveState { get; set; }

    protected SpriteRenderer spRender;
    protected CircleCollider2D col;



    protected virtual void Start()
    {
        spRender = GetComponent<SpriteRenderer>();
        col = GetComponent<CircleCollider2D>();
        //初始状态为可拾取 
        State = true;
        saveState = true;
    }
    //拾取时状态改变
    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag=="Player")
        {
            State = false;
            ChangeState();
        }
    }

    //状态改变则隐藏触发
    public void ChangeState()
    {
        spRender.enabled = State;
        col.enabled = State;
    }
}
