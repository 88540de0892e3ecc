/*
 * Field trigger that gives any entering Player or Ball its polarity, assigning only when different
 * so effects and sound don't replay.
 */
using UnityEngine;

//设置磁场的脚本
public class Magnete : MonoBehaviour
{
    //磁场的磁性
    public Mag mag;
    //玩家或球进入时，判断其磁性并设置为磁场的磁性
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag=="Player"||other.tag=="Ball")
        {
            MagProperty otherPro = other.GetComponent<MagProperty>();
            if(otherPro.MagPro!=mag)
            {
                otherPro.MagPro = mag;
            }
        }
    }
}
