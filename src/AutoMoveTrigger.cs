/*
 * Arms the big player for automatic movement when it enters this trigger by handing over the
 * waypoint index and the patrol to control, then marking it ready.
 */
using UnityEngine;

//需要自动运动关卡的起点
public class AutoMoveTrigger : MonoBehaviour
{
    //自动运动的目标路径点
    [Range(0,3)] 
    public int wayPointIndex;
    //启动的敌人
    public AIPatrol aiPatrol;
    private TPlayerPro tPlayerPro;
   
    //如果碰到后没有处于变身状态，则传达变身要求，准备自动移动

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name=="BigPlayer")
        {
            tPlayerPro = other.GetComponent<TPlayerPro>(); 
            // Only a player in normal state that isn't already armed is armed, so entering again
            // doesn't overwrite earlier values.
            if(tPlayerPro.TransState==TransitionState.normal&&tPlayerPro.readyToMove==false)
            {
                tPlayerPro.myPointIndex = wayPointIndex;
                other.GetComponentInChildren<TransitionTrigger>().transAI = aiPatrol;
                tPlayerPro.readyToMove = true;
            }
        }
    }
}
