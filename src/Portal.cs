/*
 * Teleports players and non-alive enemies to each destination portal whose BoxCollider2D is
 * enabled. A static flag shared by all portals blocks every portal for 0.3 s after a teleport, so
 * arriving inside a destination's trigger doesn't send the object straight back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Portal : MonoBehaviour
{
    public GameObject[] otherPortal;
    private static bool isInPortal; 

    private void Awake()
    {
        isInPortal = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(!isInPortal)
        {
            //只对玩家和死亡的敌人产生影响
            if (other.tag != "Player" && other.tag != "Enemy")
            {
                return;
            }
            if (other.tag == "Enemy" && other.GetComponent<AliveOrDie>().State == LifeState.Alive)
            {
                return;
            }
            // If several destinations are enabled, the object is moved to each in turn and ends at
            // the last one.
            for (int i = 0; i < otherPortal.Length; i++)
            {
                if (otherPortal[i].GetComponent<BoxCollider2D>().enabled)
                {
                    other.transform.position = otherPortal[i].transform.position;
                    AudioManager.Instance.PlayAudio("portal");
                    isInPortal = true;
                    StartCoroutine(Delay(0.3f));
                }
            }
        }
    }

        IEnumerator Delay(float time)
    {
        yield return new WaitForSeconds(time);
        isInPortal = false;

    }
}
