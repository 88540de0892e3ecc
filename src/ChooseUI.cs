/*
 * Chapter select screen with two views: the chapter list (chapCG) and, once a chapter is picked,
 * that chapter's window with snow, thunder or rain effects and a matching symbol. isInLevel tracks
 * which view is open, and both entry and back handling depend on it. chapNum, from 1 to 3, indexes
 * weather, windows and symbols as chapNum minus 1. Start flies the camera toward camPos and hands
 * over to LoadingUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DigitalRuby.WeatherMaker;

public class ChooseUI : UIBase
{
    public List<GameObject> chapWin;
    public CanvasGroup chapCG;

    public GameObject startGo;

    public Transform camPos;

    public GameObject symbol;
    public Sprite[] symSp;
    
    public GameObject sunShine;
    public GameObject[] weather;

    public SpriteRenderer thunderSp;

    public Button[] chapterBtn;

    int chapNum = 1;

    bool canStart;
    /// <summary>
    /// Setting this true also gives the start button focus; setting it false greys the button and
    /// disables it.
    /// </summary>
    public bool CanStart 
    {
        set
        {
            startBtn.interactable = value;
            if (value)
            {
                startImg.color = Color.white;
                startBtn.Select(); 
            }
            else
            {
                startImg.color = Color.grey;
            }
            
            canStart = value;
        }
        get
        {
            return canStart;
        }
    } 
    /// <summary>
    /// True while a chapter window is open rather than the chapter list.
    /// </summary>
    bool isInLevel;

    Button startBtn;
    Image startImg;

    Image symImg;
    CanvasGroup symCG;

    WeatherMakerFallingParticleScript2D snowFalling;
    WeatherMakerFallingParticleScript2D rainFalling;

    protected override void Awake()
    {
        base.Awake();

        startBtn = startGo.GetComponent<Button>();
        startImg = startGo.GetComponent<Image>();

        symImg = symbol.GetComponent<Image>();
        symCG = symbol.GetComponent<CanvasGroup>();

        // weather[0] holds snow and weather[2] rain; weather[1] is the thunder effect, driven
        // through thunderSp.
        snowFalling = weather[0].GetComponentInChildren<WeatherMakerFallingParticleScript2D>();
        rainFalling = weather[2].GetComponentInChildren<WeatherMakerFallingParticleScript2D>();
    }

    bool isInChooseUI = true;

    public override void DoOnEntering()
    {
        base.DoOnEntering();
        canvasGroup.alpha = 1f;
        AudioManager.Instance.PlayAudio("UI_window");
        // Entering in the list view resets the list and disables start; returning while a chapter
        // is open only refocuses start.
        if (!isInLevel)
        {
            chapCG.DOFade(1f, 0.5f);
            chapCG.interactable = true;
            chapCG.blocksRaycasts = true;
            CanStart = false;
        }
        else
        {
            startBtn.Select();
        }
        SymbolChange(chapNum);
        sunShine.SetActive(true);
        isInChooseUI = true;
    }

    public override void DoOnPausing()
    {
        base.DoOnPausing();
        canvasGroup.alpha = 0f;
    }

    public override void DoOnResuming()
    {
        base.DoOnResuming();
        canvasGroup.alpha = 1f;
    }

    public override void DoOnExiting()
    {
        base.DoOnExiting();
        canvasGroup.alpha = 0f;
        chapCG.alpha = 0f;
        sunShine.SetActive(false);
        // Only the current chapter's weather is switched off here.
        weather[chapNum  - 1].SetActive(false);
        isInChooseUI = false;
    }

    public void OnStartBtnClick()
    {
        AudioManager.Instance.PlayAudio("StartBtn");
        // The camera flies to camPos at z -120 over 1 s; once there, the panel swaps to LoadingUI
        // and the camera jumps back to rest at z -930.
        Camera.main.transform.DOMove(new Vector3(camPos.position.x, camPos.position.y, -120f), 1f).OnComplete(() =>
        {
            UIManager.Instance.PopUIPanel();
            UIManager.Instance.PushUIPanel("LoadingUI");
            Camera.main.transform.position = new Vector3(0f, 0f, -930f);
        });
    }

    public void OnBackBtnClick()
    {
        // In the list view, back leaves this panel behind a black fade. In a chapter window, it
        // closes the window and fades that chapter's weather out over 0.2 s.
        if (!isInLevel)
        {
            UIManager.Instance.blackCanvas.DOFade(1f, 0.6f).OnComplete(() =>
            {
                UIManager.Instance.PopUIPanel();
                UIManager.Instance.blackCanvas.DOFade(0f, 0.6f);
            });
        }
        else
        {
            chapWin[chapNum - 1].SetActive(false);
            isInLevel = false;
            StartCoroutine(DelayDisableWeather(0.2f, chapNum));
        }
    }

    public void OnChapterBtnClick(GameObject chapBtn)
    {
        ChapProperty myChap = chapBtn.GetComponent<ChapProperty>();

        isInLevel = true;
        // Switching to a different chapter fades the old weather out over 2 s; it is passed the
        // old chapNum before the field is overwritten.
        if (myChap.chapNum != chapNum)
        {
            StartCoroutine(DelayDisableWeather(2f, chapNum));
        }
        chapNum = myChap.chapNum;
        // The callback reads the field chapNum when the 0.5 s fade ends, while the window uses
        // myChap.chapNum. Weather that is already active, as when the same chapter is picked
        // again, keeps its current intensity.
        chapCG.DOFade(0f, 0.5f).OnComplete(() => 
        {
            if (!weather[chapNum - 1].activeSelf)
            {
                weather[chapNum - 1].SetActive(true);
                switch (chapNum)
                {
                    case 1:
                        snowFalling.Intensity = 0.2f;
                        break;
                    case 2:
                        thunderSp.DOFade(0.1f, 2f);
                        break;
                    case 3:
                        rainFalling.Intensity = 0.25f;
                        break;
                }
            }
            chapCG.interactable = false;
            chapCG.blocksRaycasts = false;
            chapWin[myChap.chapNum - 1].SetActive(true);
        });
        // The symbol changes at once, while the weather and the window wait for the fade.
        SymbolChange(chapNum);
    }

    /// <summary>
    /// num is passed by value, so later changes to chapNum do not change which effect is faded; the
    /// object is deactivated only after the fade time.
    /// </summary>
    IEnumerator DelayDisableWeather(float waitTime, int num)
    {
        switch (num)
        {
            case 1:
                DOTween.To(() => snowFalling.Intensity, x => snowFalling.Intensity = x, 0f, waitTime); 
                break;
            case 2:
                thunderSp.DOFade(0f, waitTime);
                break;
            case 3:
                DOTween.To(() => rainFalling.Intensity, x => rainFalling.Intensity = x, 0f, waitTime);
                break;
        }
        yield return new WaitForSeconds(waitTime);
        weather[num - 1].SetActive(false);
    }

    public void SymbolChange(int num)
    {
        // Alpha drops to 0 before the sprite swaps, so each change fades in from blank; num must
        // be 1 to 3.
        symCG.alpha = 0;
        symImg.sprite = symSp[num -1];
        symCG.DOFade(1f, 0.5f);
    }
}
