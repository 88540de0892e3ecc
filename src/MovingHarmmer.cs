/*
 * Kills Player- or Enemy-tagged objects that have an AliveOrDie component, then destroys itself on
 * hitting any non-trigger collider other than its spawner parent.
 */
using UnityEngine;

//自动移动的锤子撞到东西时的反应
public class MovingHarmmer : MonoBehaviour
{
    //只要玩家或敌人碰到就死亡，还会碰撞销毁
    private void OnCollisionEnter2D(Collision2D other)
    {

        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy")
        {
            AliveOrDie life = other.gameObject.GetComponent<AliveOrDie>();
            if (life != null)
            {
                life.State = LifeState.Die;
            }
        }
        if (other.transform != transform.parent && !other.collider.isTrigger)
            Destroy(gameObject);
        
    }
}
