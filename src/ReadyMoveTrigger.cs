/*
 * Clears the big player's readyToMove flag when it leaves this trigger.
 */
using UnityEngine;

public class ReadyMoveTrigger : MonoBehaviour
{
    //玩家离开自动运动的入口，取消提前准备运动
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "BigPlayer")
        {
         other.GetComponent<TPlayerPro>().readyToMove = false;
        }

    }

}
