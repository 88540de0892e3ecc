/*
 * Runs the title menu as a UIBase panel. Entering or resuming turns on the camera's bloom effects,
 * plays a window sound and grows the four menu buttons one after another. Pausing hides the panel
 * and zeroes those buttons so they can grow again. The shouldDisappear flag lets the achievements
 * panel open over the menu, and isInMainUI limits the Menu button to this panel.
 */
using DG.Tweening;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class MainUI : UIBase {
    public GameObject startBtn;
    public GameObject optionBtn;
    public GameObject exitBtn;
    public GameObject staffBtn;
    public GameObject achieveBtn;
    Animator staffAnim;
    bool staffState;
    SetBtnState setBtnState;
    BloomLight bloomLight;
    Bloom bloom;
    Button buttonStart;
    Animator optionAnim;
    /// <summary>
    /// Cleared by pausing and exiting; only while true does the Menu button toggle the staff
    /// bubble.
    /// </summary>
    bool isInMainUI = true;
    /// <summary>
    /// Set false only by OnAchieveBtnClick. The next DoOnPausing then leaves the menu shown, and
    /// the next DoOnResuming just sets the flag back to true without replaying the entrance.
    /// </summary>
    bool shouldDisappear = true;

    protected override void Awake() {
        base.Awake();
        staffAnim = staffBtn.GetComponent<Animator>();
        setBtnState = staffBtn.GetComponent<SetBtnState>();
        bloom = Camera.main.GetComponent<Bloom>();
        bloomLight = Camera.main.GetComponent<BloomLight>();
        buttonStart = startBtn.GetComponent<Button>();
        optionAnim = optionBtn.GetComponent<Animator>();
    }

    private void Update()
    {
        if (isInMainUI && Input.GetButtonDown("Menu"))
        {
            OnStaffBtnClick();
        }
    }

    public override void DoOnEntering() {
        base.DoOnEntering();
        bloom.enabled = true;
        bloomLight.enabled = true;
        staffState = false;
        AudioManager.Instance.PlayAudio("UI_window");
        AnimOnEnter();
        isInMainUI = true;
    }

    public override void DoOnPausing() {
        if (shouldDisappear)
        {
            base.DoOnPausing();
            bloomLight.enabled = false;
            bloom.enabled = false;
            canvasGroup.alpha = 0;
            startBtn.transform.localScale = Vector3.zero;
            exitBtn.transform.localScale = Vector3.zero;
            optionBtn.transform.localScale = Vector3.zero;
            achieveBtn.transform.localScale = Vector3.zero;
            isInMainUI = false;
        }
    }

    public override void DoOnResuming() {
        if (shouldDisappear)
        {
            base.DoOnResuming();
            bloom.enabled = true;
            bloomLight.enabled = true;
            canvasGroup.alpha = 1;
            AudioManager.Instance.PlayAudio("UI_window");
            AnimOnEnter();
            isInMainUI = true;
        }
        else
            shouldDisappear = true;
    }

    public override void DoOnExiting() {
        base.DoOnExiting();
        isInMainUI = false;
    }

    public void OnStartBtnClick() {
        // The push happens while the black overlay is fully opaque, so the panel swap is hidden;
        // the overlay then fades back out.
        UIManager.Instance.blackCanvas.DOFade(1, .6f).OnComplete(() => {
            UIManager.Instance.PushUIPanel("ChooseUI");
            UIManager.Instance.blackCanvas.DOFade(0, .6f);
        });
    }

    public void OnStaffBtnClick() {
        // staffState records the last request. Each branch also waits for SetBtnState.isAppear to
        // match the current state (false before opening, true before closing), so a click is
        // ignored until isAppear catches up.
        if (!staffState)
        {
            if (!setBtnState.isAppear)
            {
                staffAnim.SetBool("click", true);
                staffState = true;
                AchieveManager.Instance.NewAchievementGet(AchieveType.Producer);
                BubbleClick();
            }
        }
        else
        {
            if (setBtnState.isAppear)
            {
                staffAnim.SetBool("click", false);
                staffState = false;
                BubbleClick();
            }
        }
    }

    public void OnOptionBtnClick() {
        UIManager.Instance.PushUIPanel("OptionUI");
    }

    public void OnAchieveBtnClick() {
        shouldDisappear = false;
        UIManager.Instance.PushUIPanel("AchieveUI");
    }

    public void OnQuitBtnClick() {
        Application.Quit();
    }

    void AnimOnEnter()
    {
        // Four 0.2 second scales run back to back, 0.8 seconds in all. Selecting the start button
        // at the end gives keyboard or controller navigation a starting point.
        Sequence seq = DOTween.Sequence();
        seq.Append(startBtn.transform.DOScale(1, .2f));
        seq.Append(exitBtn.transform.DOScale(1, .2f));
        seq.Append(optionBtn.transform.DOScale(1, .2f));
        seq.Append(achieveBtn.transform.DOScale(1, .2f));
        seq.OnComplete(()=> {
            optionAnim.SetTrigger("Normal");
            buttonStart.Select();
        });
    }

    public void BubbleClick()
    {
        AudioManager.Instance.PlayAudio("bubble");
    }
}
