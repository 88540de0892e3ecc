/*
 * End-of-level gate. Players entering the trigger are recorded only once GameManager holds at
 * least three keys. When two are inside, a one-time sequence starts: control is disabled,
 * animations, rigidbodies and elements are reset, and the players are placed on bigPos and
 * smallPos. The signal then steps through three sprites one second apart, the fog light starts
 * pulsing, and the door fades out. Once the fade ends, the success sound plays and each animator
 * receives "win".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Final : MonoBehaviour {
    
    public Sprite[] sp;
    public SpriteRenderer signal;
    public SpriteRenderer door;
    public FoggyLight foggyLight;

    public Transform bigPos;
    public Transform smallPos;

    List<GameObject> playerList;
    bool isEnter;

    Tweener lightTween;

    void Start()
    {
        playerList = new List<GameObject>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            // Entries made with fewer keys are not recorded, so a player already inside when the
            // third key arrives must leave and re-enter to count.
            if (GameManager.Instance.KeyNum >= 3)
            {
                // Entries are tracked by identity, so exit removes only the one who leaves.
                playerList.Add(other.gameObject);
                // isEnter is never reset, so leaving and re-entering cannot restart the sequence.
                if (playerList.Count >= 2 && !isEnter)
                {
                    isEnter = true;
                    StartCoroutine(FinalSpriteChange(1));
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerList.Remove(other.gameObject);
        }
    }

    IEnumerator FinalSpriteChange(float waitTime)
    {
        GameManager.Instance.SetPlayerCon(false);
        GameManager.Instance.ResetPlayerAnim();
        GameManager.Instance.ResetPlayerRb();
        GameManager.Instance.ResetPlayerPro();

        for (int i = 0; i < GameManager.Instance.anim.Length; i++)
        {
            // Players are matched by object name; one with any other name stays where it is.
            if (GameManager.Instance.player[i].name == "BigPlayer")
            {
                GameManager.Instance.player[i].transform.position = bigPos.position;
            }
            else if (GameManager.Instance.player[i].name == "SmallPlayer")
            {
                GameManager.Instance.player[i].transform.position = smallPos.position;
            }

        }

        yield return new WaitForSeconds(waitTime);
        signal.sprite = sp[0];
        yield return new WaitForSeconds(waitTime);
        signal.sprite = sp[1];
        yield return new WaitForSeconds(waitTime);
        signal.sprite = sp[2];

        // Intensity tweens to 6 over one second, and SetLoops(-1, Yoyo) makes it swing back and
        // forth endlessly.
        lightTween = DOTween.To(() => foggyLight.PointLightIntensity, x => foggyLight.PointLightIntensity = x, 6.0f, 1.0f);
        lightTween.SetLoops(-1, LoopType.Yoyo);

        // Fades the door to fully transparent over one second before the win callbacks run.
        door.DOFade(0, 1.0f).OnComplete(() => {
            AudioManager.Instance.PlayAudio("success");
            for (int i = 0; i < GameManager.Instance.anim.Length; i++)
                GameManager.Instance.anim[i].SetTrigger("win");
        });
    }
}
