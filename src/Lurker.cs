/*
 * Hazard that repeatedly retracts and pops back up using DOTween: after an initial delay it
 * shrinks to zero height while sinking, waits, then grows back. Its trigger kills overlapping
 * players and enemies, but the collider is enabled only from the start of each shrink until the
 * regrowth begins.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Lurker : MonoBehaviour
{
    //出现时间间隔
    public float delayTime;
    //上下持续的时间
    public float upDuration=0.2f;
    public float downDuration=0.4f;
    //出现后停在上面的时间
    public float waitToUp=0.5f;
    private BoxCollider2D col;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<BoxCollider2D>();
        StartCoroutine(LurkerUpDown(delayTime,waitToUp));
    }

   IEnumerator LurkerUpDown(float waitTime,float waitToUpTime)
    {
        yield return new WaitForSeconds(waitTime);
         while (true)
        {
            transform.DOScaleY(0, downDuration);
            col.enabled = true;
            transform.DOLocalMoveY(-0.1f, downDuration);
            yield return new WaitForSeconds(downDuration);
            // The rise tweens are delayed by waitToUpTime, so with the defaults one cycle lasts
            // 0.4 + 0.5 + 0.2 = 1.1 s.
            transform.DOLocalMoveY(0,upDuration).SetDelay(waitToUpTime);
            transform.DOScaleY(1, upDuration).SetDelay(waitToUpTime);
            yield return new WaitForSeconds(waitToUpTime);
            col.enabled = false;
            yield return new WaitForSeconds(upDuration);
 
        }
    }
    //碰撞死亡
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy")
        {
            AliveOrDie life = other.gameObject.GetComponent<AliveOrDie>();
            if (life != null)
            {
                life.State = LifeState.Die;
                return;
            }
        }
    }
}
