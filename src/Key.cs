/*
 * Key pickup: after the base class hides it on player contact, it adds a key and plays the key
 * sound.
 */
using UnityEngine;

//钥匙
public class Key : PickObject
{
    protected override void Start()
    {
        base.Start();
    
    }
    //碰撞时对玩家加钥匙并触发拾取音效
    protected override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        if (other.tag == "Player")
        {
            GameManager.Instance.AddKeyNum();
            AudioManager.Instance.PlayAudio("Key");
        }

    }
}
