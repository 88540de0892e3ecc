/*
 * Coin pickup: the base class hides it on player contact, and this adds a coin and plays the
 * pickup sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//金币
public class Gold : PickObject
{
    private Animator anim;

    protected override void Start()
    {
        base.Start();   
        anim=GetComponent<Animator>();
        StartCoroutine(RandomDelay());
    }
    //碰撞时对玩家加金币并触发拾取音效
    protected override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        if (other.tag == "Player")
        {
            GameManager.Instance.AddGoldNum();
            AudioManager.Instance.PlayAudio("Gear");
        }
    }

    //随机时间后启用动画，让各个金币的动画错开
    IEnumerator RandomDelay()
    {
        // A start delay of 0 to 0.5 s staggers the coin animations.
        yield return new WaitForSeconds(Random.Range(0, 0.5f));
         anim.enabled = true;
    }
}
