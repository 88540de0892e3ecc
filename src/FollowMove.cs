/*
 * Carries objects on a moving platform by making them children of this transform while they
 * overlap its trigger, and releasing them on exit. Players are parented directly, except while the
 * magic link between the big and small player is active: then the big player brings the small
 * player's transform along, and the small player's own events are ignored. Alive enemies are
 * carried by reparenting their patrol waypoints rather than themselves, so the patrol route moves
 * with the platform; other enemies are parented directly.
 */
using DG.Tweening;
using UnityEngine;
//金属板等需要搭载敌人一起运动，靠的时候搭载上，离开时解除搭载
public class FollowMove : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag=="Player")
        {
            //如果另一边在变身磁场中则不影响
            if (other.name == "BigPlayer")
            {
                var bigMagic = other.GetComponentInChildren<BigMagic>();
                // The parent check keeps a repeated enter from reparenting both players again.
                if(bigMagic!=null&&bigMagic.IsInMagic&&other.transform.parent!=transform)
                {
                    other.transform.parent = transform;
                    bigMagic.smallTrans.parent = transform;
                    return;
                }
               
            }
            else if(other.name=="SmallPlayer")
            {
                var smallMagic = other.GetComponent<SmallMagic>();
                // The linked small player is skipped because the big player's enter already moved
                // it.
                if(smallMagic!=null&&smallMagic.bigMagic.IsInMagic)
                {
                    return;
                }
            }
            if (other.transform.parent != transform)
            {
                other.transform.parent = transform;
            }
        }else if(other.tag=="Enemy")
        {
            AliveOrDie eap = other.GetComponent<AliveOrDie>();
            // Every Enemy-tagged collider is expected to have an AliveOrDie component, and alive
            // ones an AIPatrol.
            if(eap.State==LifeState.Alive)
            {
                //是移动敌人就将其自身的路径点的父物体设置为自己
                var enemyPos = other.GetComponent<AIPatrol>().patrolPos;
                for (int i = 0; i < enemyPos.Count; i++)
                {
                    if(enemyPos[i].parent!=transform)
                    {
                        enemyPos[i].parent = transform;
                    }
                }
            }
            //不是移动敌人就将其自身父物体设置为自己
            else if (other.transform.parent!=transform)
            {
                other.transform.parent = transform;
            }
        }
    }


    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            //离开与另一方的变身磁场
            if (other.name == "BigPlayer")
            {
                var bigMagic = other.GetComponentInChildren<BigMagic>();
                if (bigMagic != null && bigMagic.IsInMagic && other.transform.parent == transform)
                {
                    // On exit while linked, both players are detached to the scene root together.
                    other.transform.parent = null;
                    bigMagic.smallTrans.parent = null;
                    return;
                }
            }
            else if (other.name == "SmallPlayer")
            {
                var smallMagic = other.GetComponent<SmallMagic>();
                if (smallMagic != null && smallMagic.bigMagic.IsInMagic)
                {
                    return;
                }
            }
            if (other.transform.parent == transform)
            {
                other.transform.parent = null;
            }
        }else if(other.tag=="Enemy")
        {
            AliveOrDie eap = other.GetComponent<AliveOrDie>();
            if (eap.State == LifeState.Alive)
            {
                //如果是移动敌人就取消对路径点的搭载
                var enemyPos = other.GetComponent<AIPatrol>().patrolPos;
                for (int i = 0; i < enemyPos.Count; i++)
                {
                    if (enemyPos[i].parent == transform)
                    {
                        // Waypoints go back to the enemy's current parent rather than to the root,
                        // keeping them wherever the enemy itself is held.
                        enemyPos[i].parent = other.transform.parent;
                    }
                }
            }
            else if (other.transform.parent == transform)
            {
                other.transform.parent = null;
            }
        }
    }
}
