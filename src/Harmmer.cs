/*
 * Static hazard that sets State to Die on any colliding Player- or Enemy-tagged object that has an
 * AliveOrDie component.
 */
using UnityEngine;

public class Harmmer : MonoBehaviour
{
    //只要接触到玩家或敌人，就直接死亡
    private void OnCollisionEnter2D(Collision2D other)
    {
      
        if(other.gameObject.tag=="Player"||other.gameObject.tag=="Enemy")
        {
            AliveOrDie life = other.gameObject.GetComponent<AliveOrDie>();
            if(life!=null)
            {
                life.State = LifeState.Die;
                return;
            }
        }
    }
}
