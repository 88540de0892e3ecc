/*
 * Level pager inside a chapter window. When enabled it slides the header in, scales up the
 * previous and next arrows, then starts their animators, and finds which level page is showing.
 * LastLevel and NextLevel hide the current page and show a neighbour, wrapping around. Disabling
 * resets the header and restores the chapter list's group.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine;
using DG.Tweening;

public class ChapterUI : MonoBehaviour
{
    public GameObject back;
    public GameObject last;
    public GameObject next;

    public GameObject[] myLevel;
    public int nowLevel { get; set; }

    Animator lastAnim;
    Animator nextAnim;

    public CanvasGroup chapCG;

    float nowAxis;
    float lastAxis;

    void Awake()
    {
        lastAnim = last.GetComponent<Animator>();
        nextAnim = next.GetComponent<Animator>();
    }

    void OnEnable()
    {
        StartCoroutine(AnimOnEnable());

        // nowLevel takes the first active page; if none is active it keeps its previous value.
        for(int i = 0; i < myLevel.Length; i++)
        {
            if (myLevel[i].activeSelf)
            {
                nowLevel = i;
                break;
            }
        }
    }

    void OnDisable()
    {
        // The header moves back to y 700 so the next enable can slide it down to 323 again; the
        // animators are stopped so they restart only after the intro.
        back.transform.localPosition = new Vector3(0f, 700f, 0f);
        lastAnim.enabled = false;
        nextAnim.enabled = false;
        // chapCG is the chapter list's group, which ChooseUI fades out and blocks when a chapter
        // opens; this restores it when the window closes.
        chapCG.DOFade(1f, 0.5f).OnComplete(() => 
        {
            chapCG.interactable = true;
            chapCG.blocksRaycasts = true;
        });
    }

    IEnumerator AnimOnEnable()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(back.transform.DOLocalMoveY(323f, 0.6f));
        mySequence.Append(last.transform.DOScale(1f, 0.5f));
        mySequence.Append(next.transform.DOScale(1f, 0.5f));

        yield return mySequence.WaitForCompletion();

        lastAnim.enabled = true;
        nextAnim.enabled = true;
    }

    /// <summary>
    /// Going below 0 wraps to page 2, so it cycles over the first three pages whatever myLevel's
    /// length.
    /// </summary>
    public void LastLevel()
    {
        myLevel[nowLevel].SetActive(false);
        nowLevel -= 1;
        if (nowLevel < 0)
        { 
            nowLevel = 2;
        }
        myLevel[nowLevel].SetActive(true);
    }

    public void NextLevel()
    {
        myLevel[nowLevel].SetActive(false);
        // Example: from page 2, (2 + 1) % 3 gives page 0.
        nowLevel = (nowLevel + 1) % 3;
        myLevel[nowLevel].SetActive(true);
    }
}
