/*
 * Results panel shown when a level ends. On entry it fills in keys, gold and death count from
 * GameManager. It merges this run into the level's saved XML record and awards achievements. Then
 * it plays an intro that slides the camera, fades in the panel and lights one star per earned star
 * level. Each of the three buttons pops the panel, resets the vignette and pushes LoadingUI:
 * restart and home first set LevelManager.nextScene, while continue keeps the nextScene already
 * set and adds a zoom and grayscale transition.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityStandardAssets.ImageEffects;

public class AccessUI : UIBase
{
    public Text keyNum;
    public Text goldNum;
    public Text diedTimes;

    public CanvasGroup accessCG;

    public Image[] starImg;
    public Sprite lightStar;

    public Camera myCam;

    public GameObject expression;
    public Sprite[] myExSp;
    Image exImg;

    public Button nextLevelBtn;

    /// <summary>
    /// Both image effects are looked up on Camera.main in Awake, so the main camera must carry both
    /// components before this panel wakes.
    /// </summary>
    VignetteAndChromaticAberration vignette;
    Grayscale grayScale;

    protected override void Awake()
    {
        base.Awake();
        vignette = Camera.main.GetComponent<VignetteAndChromaticAberration>();
        grayScale = Camera.main.GetComponent<Grayscale>();
        exImg = expression.GetComponent<Image>();
    }

    public override void DoOnEntering()
    {
        base.DoOnEntering();
        // The key total is fixed at 5 in the label, while gold is shown against GameManager's
        // per-level total.
        keyNum.text = GameManager.Instance.KeyNum.ToString() + "/ 5";
        goldNum.text = GameManager.Instance.GoldNum.ToString() + "/" + GameManager.Instance.totalGoldNum.ToString();
        diedTimes.text = GameManager.Instance.DiedTimes.ToString();
        // Saving happens on entry, before the intro plays, so the record and any achievements are
        // written even if the player leaves at once.
        LevelDataSave();
        AudioManager.Instance.PlayAudio("UI_window");

        StartCoroutine(AnimOnEnter());
    }

    public override void DoOnPausing()
    {
        base.DoOnPausing();
    }

    public override void DoOnResuming()
    {
        base.DoOnResuming();
    }

    public override void DoOnExiting()
    {
        base.DoOnExiting();
        canvasGroup.DOFade(0f, 0.6f);
    }

    public void OnRestartBtnClick()
    {
        // Popping first blocks further clicks on this panel while the black overlay fades in; the
        // overlay is cleared back to 0 only once fully black, just before LoadingUI is pushed.
        UIManager.Instance.PopUIPanel();

        vignette.intensity = 0.2f;
        
        UIManager.Instance.blackCanvas.DOFade(1f, 0.6f).OnComplete(()=> 
        {
            UIManager.Instance.blackCanvas.alpha = 0f;
            // Restart reloads by pointing nextScene back at the current level before LoadingUI is
            // pushed.
            LevelManager.Instance.nextScene = LevelManager.Instance.thisScene;
            UIManager.Instance.PushUIPanel("LoadingUI");
        });
    }

    public void OnHomeBtnClick()
    {
        UIManager.Instance.PopUIPanel();

        vignette.intensity = 0.2f;
        UIManager.Instance.blackCanvas.DOFade(1f, 0.6f).OnComplete(() =>
        {
            UIManager.Instance.blackCanvas.alpha = 0f;
            LevelManager.Instance.nextScene = Level.Main;
            UIManager.Instance.PushUIPanel("LoadingUI");
        });
    }

    public void OnContinueBtnClick()
    {
        // nextScene is left as it was, so LoadingUI gets the level that LevelDataSave treated as
        // next.
        UIManager.Instance.PopUIPanel();

        // The orthographic camera zooms to size 0.2 over 2 s, then the grayscale ramp offset
        // sweeps to 1 over 1 s; only after both finish is grayscale switched off and LoadingUI
        // pushed.
        Camera.main.DOOrthoSize(0.2f, 2f).OnComplete(() =>
        {
            vignette.intensity = 0.2f;
            grayScale.enabled = true;

            DOTween.To(() => grayScale.rampOffset, x => grayScale.rampOffset = x, 1f, 1f).OnComplete(() =>
            {
                grayScale.enabled = false;
                UIManager.Instance.PushUIPanel("LoadingUI");
            });
        });
    }

    IEnumerator AnimOnEnter()
    {
        // The camera slide and the panel fade run one after the other, 1.2 s in total, before any
        // star is shown.
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(myCam.transform.DOLocalMoveY(0f, 0.6f));
        mySequence.Append(accessCG.DOFade(1f, 0.6f));

        yield return mySequence.WaitForCompletion();

        // starLevel indexes the face sprites directly, so myExSp needs one more entry than the
        // highest star level; a 0-star run uses myExSp[0].
        exImg.sprite = myExSp[GameManager.Instance.starLevel];

        // Stars light one at a time, 0.5 s apart: with starLevel 3, starImg 0, 1 and 2 change at
        // once, after 0.5 s and after 1 s, and the loop ends 1.5 s in.
        for (int i = 0; i < GameManager.Instance.starLevel; i++)
        {
            starImg[i].sprite = lightStar;
            yield return new WaitForSeconds(0.5f);
        }
         
        // The face stretches to 1.1 over 0.4 s, then returns in 0.1 s; the next-level button gets
        // focus only when that bounce ends.
        expression.transform.DOScaleY(1.1f, 0.4f).OnComplete(() =>
        {
            expression.transform.DOScaleY(1f, 0.1f);
            nextLevelBtn.Select(); 
        });

        // This runs right after the bounce starts, not after it ends, and replaces the Camera.main
        // set by base.DoOnEntering.
        canvas.worldCamera = myCam;
    }

    /// <summary>
    /// Merges this run into the current scene's saved record, keeping the best value of each stat.
    /// It then writes the record back and makes sure a record exists for the next scene.
    /// </summary>
    void LevelDataSave()
    {
        LevelData data = IOXml.LoadData(LevelManager.Instance.thisScene.ToString(), typeof(LevelData)) as LevelData;

        if (GameManager.Instance.KeyNum > data.keyNum)
        {
            data.keyNum = GameManager.Instance.KeyNum;
        }
        if (GameManager.Instance.GoldNum > data.goldNum)
        {
            data.goldNum = GameManager.Instance.GoldNum;
        }
        // A negative saved death count marks a level never finished, so the run's count is taken
        // as is; otherwise the lower count wins. Example: saved 2, this run 5, and the record
        // stays 2.
        if (data.diedTimes < 0)
        {
            data.diedTimes = GameManager.Instance.DiedTimes;
        }
        else if (GameManager.Instance.DiedTimes < data.diedTimes)
        {
            data.diedTimes = GameManager.Instance.DiedTimes; 
        }
        if (GameManager.Instance.starLevel > data.starLevel)
        {
            data.starLevel = GameManager.Instance.starLevel;
        }
        IOXml.SaveData(LevelManager.Instance.thisScene.ToString(), data, typeof(LevelData));
        // Writing an empty record for the next level matters because ChapProperty decides chapter
        // locks by whether such a file exists; the main menu gets no record.
        if (LevelManager.Instance.nextScene != Level.Main && !IOXml.FileExist(LevelManager.Instance.nextScene.ToString()))
        {
            LevelData newLvData = new LevelData();
            IOXml.SaveData(LevelManager.Instance.nextScene.ToString(), newLvData, typeof(LevelData));
        }


        // 27 matches the star goal used by AchieveUI's star slider and text.
        if (AchieveManager.Instance.CalStarNum() == 27)
        {
            AchieveManager.Instance.NewAchievementGet(AchieveType.AllLevel3Star);
        }
        if (AchieveManager.Instance.AllLevel2Star())
        {
            AchieveManager.Instance.NewAchievementGet(AchieveType.AllLevel2Star);
        }
        // Chapter passes are judged by where play goes next: heading to Lv2_1 or Lv3_1 ends
        // chapters 1 and 2, and finishing Lv3_3 ends chapter 3.
        if (LevelManager.Instance.nextScene == Level.Lv2_1)
        {
            AchieveManager.Instance.NewAchievementGet(AchieveType.PassChap1);
        }
        else if (LevelManager.Instance.nextScene == Level.Lv3_1)
        {
            AchieveManager.Instance.NewAchievementGet(AchieveType.PassChap2);
        }
        else if (LevelManager.Instance.thisScene == Level.Lv3_3)
        {
            AchieveManager.Instance.NewAchievementGet(AchieveType.PassChap3);
        }
        // Both life checks read the merged record, so they reflect the best death count saved for
        // this level, not only this run; a record of 0 deaths meets both.
        if (data.diedTimes == 0)
        {
            AchieveManager.Instance.NewAchievementGet(AchieveType.OneLifePass);
        }
        if (data.diedTimes <= 3)
        {
            AchieveManager.Instance.NewAchievementGet(AchieveType.ThreeLifePass);
        }
    }
}
