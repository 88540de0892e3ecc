/*
 * Runs the options panel. On entry it copies the volumes from AudioManager into two sliders, sets
 * the language icon, fades in and grows four buttons one by one, then opens the sound window.
 * Slider handlers write the volume back and toggle the mute icons. The sound and music windows
 * show one at a time, and a joystick axis steps the open one by 0.2. DoOnExiting hides and zeroes
 * everything so the next entry replays the same animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OptionUI : UIBase
{
    public GameObject soundBtn;
    public GameObject musicBtn;
    public GameObject languageBtn;
    public GameObject soundWin;
    public GameObject musicWin;
    public GameObject backBtn;
    public GameObject soundChose;
    public GameObject musicChose;
    public GameObject fallenLeveas;
    public Image noSound;
    public Image noMusic;
    public Image languageImg;
    public Sprite[] languageSp;
    Slider musicSd;
    Slider soundSd;
    Animator soundAnim;
    Animator musicAnim;
    Animator languageAnim;
    Animator backAnim;
    float soundValue;
    float musicValue;
    Button buttonSound;
    /// <summary>
    /// nowAxis and lastAxis hold the Audio axis for this frame and the previous one, for edge
    /// detection in JoystickControlAudio.
    /// </summary>
    float nowAxis;
    float lastAxis;
    bool isInOption = true;

    protected override void Awake()
    {
        base.Awake();
        musicSd = musicWin.GetComponentInChildren<Slider>();
        soundSd = soundWin.GetComponentInChildren<Slider>();
        soundAnim = soundBtn.GetComponent<Animator>();
        musicAnim = musicBtn.GetComponent<Animator>();
        languageAnim = languageBtn.GetComponent<Animator>();
        backAnim = backBtn.GetComponent<Animator>();
        buttonSound = soundBtn.GetComponent<Button>();
    }

    private void Update()
    {
        if (isInOption)
        {
            // Cancel pops this panel through OnBackBtnClick, the same path as the back button.
            if (Input.GetButtonDown("Cancel"))
            {
                OnBackBtnClick();
            }
            JoystickControlAudio();
        }
    }

    public override void DoOnEntering()
    {
        base.DoOnEntering();
        fallenLeveas.SetActive(true);
        if (AudioManager.Instance != null)
        {
            musicSd.value = AudioManager.Instance.BGVolume;
            soundSd.value = AudioManager.Instance.ADVolume;
        }
        ChangeLanImg();
        canvasGroup.DOFade(1, .5f);
        AudioManager.Instance.PlayAudio("UI_window");
        AnimOnEnter();
        isInOption = true;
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
        canvasGroup.DOFade(0, .5f);
        SetBtnAnim(false);
        soundBtn.transform.localScale = Vector3.zero;
        musicBtn.transform.localScale = Vector3.zero;
        languageBtn.transform.localScale = Vector3.zero;
        backBtn.transform.localScale = Vector3.zero;
        // Both windows are hidden and zeroed, so after the next entry only the sound window,
        // opened by AnimOnEnter, is shown.
        musicChose.SetActive(false);
        musicWin.SetActive(false);
        musicWin.transform.localScale = Vector3.zero;
        soundChose.SetActive(false);
        soundWin.SetActive(false);
        soundWin.transform.localScale = Vector3.zero;
        fallenLeveas.SetActive(false);
        isInOption = false;
    }

    public void OnBackBtnClick()
    {
        UIManager.Instance.PopUIPanel();
    }

    public void SetBGVolume()
    {
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.BGVolume = musicSd.value;
        }
        
        // The mute icon needs an exact zero; MinusVolumn snaps small leftovers to 0, so stepping
        // down can reach this case.
        if (musicSd.value == 0)
        {
            noMusic.enabled = true;
        }
        else
        {
            noMusic.enabled = false;
        }
        musicValue = musicSd.value;
    }

    public void SetSdVolume()
    {
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.ADVolume = soundSd.value;
        }
            
        if (soundSd.value == 0)
        {
            noSound.enabled = true;
        }
        else
        {
            noSound.enabled = false;
        }
        soundValue = soundSd.value;
    }

    public void OnSoundBtnClick()
    {
        // Hiding the music window and zeroing its scale keeps the two windows exclusive and makes
        // it grow from nothing the next time it opens.
        musicWin.SetActive(false);
        musicChose.SetActive(false);
        musicWin.transform.localScale = Vector3.zero;
        soundWin.SetActive(true);
        soundChose.SetActive(true);
        soundWin.transform.DOScale(1, 0.5f);
    }

    public void OnMusicBtnClick()
    {
        soundWin.SetActive(false);
        soundChose.SetActive(false);
        soundWin.transform.localScale = Vector3.zero;
        musicWin.SetActive(true);
        musicChose.SetActive(true);
        musicWin.transform.DOScale(1, 0.5f);
    }

    public void OnLanguageBtnClick()
    {
        LanguageManager.Instance.ChangeLanguage();
        ChangeLanImg();
    }

    void ChangeLanImg()
    {
        // languageSp must hold at least two sprites: index 0 for Chinese, index 1 for any other
        // language.
        if (LanguageManager.Instance.language == Language.Chinese)
        {
            languageImg.sprite = languageSp[0];
            return;
        }
        languageImg.sprite = languageSp[1];
    }

    public void AddVolumn(Slider sd)
    {
        // A slider at 0.9 becomes 1.1 here; a Unity Slider clamps to its maxValue, 1 by default.
        if (sd.value < 1)
            sd.value += 0.2f;
    }

    public void MinusVolumn(Slider sd)
    {
        if (sd.value > 0f)
            sd.value -= 0.2f;
        // Repeated float steps can leave a tiny non-zero value, for example going from 1 to 0 in
        // five 0.2 steps. It is snapped to exactly 0 so the mute checks see zero.
        if (sd.value <= 0.0001f)
            sd.value = 0;
    }

    /// <summary>
    /// Acts on one frame only, when the axis crosses 0.9, so holding the stick, or pushing it on
    /// past 0.9, gives a single step rather than one every frame.
    /// </summary>
    void JoystickControlAudio()
    {
        lastAxis = nowAxis;
        nowAxis = Input.GetAxis("Audio");
        // With readings 0.5, 0.95, 1.0 on three frames, only the 0.95 frame steps up, since there
        // lastAxis 0.5 is at or below 0.9. The sound window wins if both are active.
        if (nowAxis < -0.9f && lastAxis >= -0.9f)
        {
            if (soundWin.activeSelf)
            {
                MinusVolumn(soundSd);
                return;
            }
            if (musicWin.activeSelf)
            {
                MinusVolumn(musicSd);
                return;
            }
        }
        if (nowAxis > 0.9f && lastAxis <= 0.9f)
        {
            if (soundWin.activeSelf)
            {
                AddVolumn(soundSd);
                return;
            }
            if (musicWin.activeSelf)
            {
                AddVolumn(musicSd);
                return;
            }
        }
    }

    private void ShiftUISprite(Image myImg, Sprite targetSp)
    {
        if (myImg.sprite != targetSp)
        {
            myImg.sprite = targetSp;
            return;
        }
        else
            return;
    }

    private void AnimOnEnter()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(soundBtn.transform.DOScale(1, 0.2f));
        seq.Append(musicBtn.transform.DOScale(1, 0.2f));
        seq.Append(languageBtn.transform.DOScale(1, 0.2f));
        seq.Append(backBtn.transform.DOScale(1, 0.2f));
        // Runs after all four button tweens, 0.8 seconds in. The button animators are enabled only
        // now and are turned off again in DoOnExiting.
        seq.OnComplete(() => {
            SetBtnAnim(true);
            soundWin.SetActive(true);
            soundChose.SetActive(true);
            soundWin.transform.DOScale(1, 0.5f);
            buttonSound.Select();
        });
    }

    private void SetBtnAnim(bool tf)
    {
        soundAnim.enabled = tf;
        musicAnim.enabled = tf;
        languageAnim.enabled = tf;
        backAnim.enabled = tf;
    }
}
