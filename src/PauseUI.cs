/*
 * Runs the in-level pause panel, which LevelUI opens after setting Time.timeScale to 0. Tweens
 * started while paused use SetUpdate(true) so they run on unscaled time. The panel blurs the
 * camera, plays its own clips through a local AudioSource, mirrors OptionUI's sliders, language
 * icon and joystick stepping, and adds restart and home buttons. Those buttons fade to black, set
 * LevelManager.nextScene and push LoadingUI.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;
using UnityStandardAssets.ImageEffects;

public class PauseUI : UIBase
{
    public GameObject soundBtn;
    public GameObject musicBtn;
    public GameObject languageBtn;
    public GameObject soundWin;
    public GameObject musicWin;
    public GameObject soundChose;
    public GameObject musicChose;
    public GameObject restartBtn;
    public GameObject homeBtn;
    public GameObject backBtn;
    public Image noSound;
    public Image noMusic;
    public Image languageImg;
    public Sprite[] languageSp;
    public AudioClip windowIn;
    public AudioClip btnHighlight;
    Slider musicSd;
    Slider soundSd;
    Animator soundAnim;
    Animator musicAnim;
    Animator languageAnim;
    Animator backAnim;
    Animator homeAnim;
    Animator restartAnim;
    float soundValue;
    float musicValue;
    Blur blur;
    AudioSource audioSource;
    float nowAxis;
    float lastAxis;
    Button buttonSound;

    protected override void Awake()
    {
        base.Awake();
        musicSd = musicWin.GetComponentInChildren<Slider>();
        soundSd = soundWin.GetComponentInChildren<Slider>();
        soundAnim = soundBtn.GetComponent<Animator>();
        musicAnim = musicBtn.GetComponent<Animator>();
        languageAnim = languageBtn.GetComponent<Animator>();
        backAnim = backBtn.GetComponent<Animator>();
        homeAnim = homeBtn.GetComponent<Animator>();
        restartAnim = restartBtn.GetComponent<Animator>();
        blur = Camera.main.GetComponent<Blur>();
        // The clip volume starts at the stored sound-effect volume, and the source is registered
        // in AudioManager.otherAudio.
        audioSource = GetComponent<AudioSource>();
        audioSource.volume = AudioManager.Instance.ADVolume;
        AudioManager.Instance.otherAudio.Add(audioSource);
        buttonSound = soundBtn.GetComponent<Button>();
    }

    public override void DoOnEntering()
    {
        base.DoOnEntering();
        if (AudioManager.Instance != null)
        {
            musicSd.value = AudioManager.Instance.BGVolume;
            soundSd.value = AudioManager.Instance.ADVolume;
        }
        ChangeLanImg();
        // Without SetUpdate(true) this fade would not advance while timeScale is 0.
        canvasGroup.DOFade(1, .5f).SetUpdate(true);
        blur.enabled = true;
        audioSource.clip = windowIn;
        audioSource.Play();
        AnimOnEnter();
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
        // timeScale goes back to 1 before the fade-out below, which has no SetUpdate and would
        // otherwise stay frozen.
        Time.timeScale = 1;
        canvasGroup.DOFade(0, .5f);
        blur.enabled = false;
        SetBtnAnim(false);
        // Every button and window goes back to zero scale and hidden, so the next DoOnEntering
        // replays the grow-in from nothing.
        soundBtn.transform.localScale = Vector3.zero;
        musicBtn.transform.localScale = Vector3.zero;
        languageBtn.transform.localScale = Vector3.zero;
        backBtn.transform.localScale = Vector3.zero;
        homeBtn.transform.localScale = Vector3.zero;
        restartBtn.transform.localScale = Vector3.zero;
        musicWin.SetActive(false);
        musicChose.SetActive(false);
        musicWin.transform.localScale = Vector3.zero;
        soundWin.SetActive(false);
        soundChose.SetActive(false);
        soundWin.transform.localScale = Vector3.zero;
        GameManager.Instance.isPause = false;
    }

    public void OnBackBtnClick()
    {
        UIManager.Instance.PopUIPanel();
    }

    public void OnHomeBtnClick()
    {
        // The black fade below has no SetUpdate, so it advances only once timeScale is non-zero
        // again; DoOnExiting sets it to 1.
        UIManager.Instance.PopUIPanel();
        GameManager.Instance.weatherGo.SetActive(false);
        GameManager.Instance.SetGameCanvas(false);
        GameManager.Instance.SetTouchCanvas(false);
        GameManager.Instance.SetDistort(false);
        UIManager.Instance.blackCanvas.DOFade(1, .6f).OnComplete(() => {
            // The overlay is cleared as soon as it is opaque. LoadingUI, pushed next, fades in its
            // own canvas before loading Main.
            UIManager.Instance.blackCanvas.alpha = 0;
            LevelManager.Instance.nextScene = Level.Main;
            UIManager.Instance.PushUIPanel("LoadingUI");
        });
    }

    public void OnRestartBtnClick()
    {
        UIManager.Instance.PopUIPanel();
        GameManager.Instance.weatherGo.SetActive(false);
        GameManager.Instance.SetGameCanvas(false);
        GameManager.Instance.SetTouchCanvas(false);
        GameManager.Instance.SetDistort(false);
        UIManager.Instance.blackCanvas.DOFade(1, .6f).OnComplete(() => {
            UIManager.Instance.blackCanvas.alpha = 0;
            // Same path as OnHomeBtnClick, but the scene reloaded is the current one held in
            // thisScene.
            LevelManager.Instance.nextScene = LevelManager.Instance.thisScene;
            UIManager.Instance.PushUIPanel("LoadingUI");
        });
    }

    public void SetBGVolume()
    {
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.BGVolume = musicSd.value;
        }
        
        // The mute icon shows only at exactly 0; MinusVolumn snaps small leftovers there.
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
        musicWin.SetActive(false);
        musicChose.SetActive(false);
        musicWin.transform.localScale = Vector3.zero;
        soundWin.SetActive(true);
        soundChose.SetActive(true);
        // Unscaled like the other pause tweens, since the window grows while time is stopped.
        soundWin.transform.DOScale(1, 0.5f).SetUpdate(true);
    }

    public void OnMusicBtnClick()
    {
        soundWin.SetActive(false);
        soundChose.SetActive(false);
        soundWin.transform.localScale = Vector3.zero;
        musicWin.SetActive(true);
        musicChose.SetActive(true);
        musicWin.transform.DOScale(1, 0.5f).SetUpdate(true);
    }

    public void OnLanguageBtnClick()
    {
        LanguageManager.Instance.ChangeLanguage();
        ChangeLanImg();
    }

    void ChangeLanImg()
    {
        if (LanguageManager.Instance.language == Language.Chinese)
        {
            // languageSp needs two sprites: index 0 for Chinese, 1 for anything else.
            languageImg.sprite = languageSp[0];
            return;
        }
        languageImg.sprite = languageSp[1];
    }

    public void AddVolumn(Slider sd)
    {
        // From 0.9 this gives 1.1, which the slider clamps to its maxValue.
        if (sd.value < 1)
            sd.value += 0.2f;
    }

    public void MinusVolumn(Slider sd)
    {
        if (sd.value > 0f)
            sd.value -= 0.2f;
        // Float steps can stop just above 0, for example after five 0.2 steps down from 1, so
        // values within 0.0001 are set to exactly 0.
        if (sd.value <= 0.0001f)
            sd.value = 0;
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
        // All six buttons grow together over 0.2 seconds. The completion is hung on the back
        // button's tween, which has the same length, so it fires when all have finished.
        soundBtn.transform.DOScale(1, 0.2f).SetUpdate(true);
        musicBtn.transform.DOScale(1, 0.2f).SetUpdate(true);
        languageBtn.transform.DOScale(1, 0.2f).SetUpdate(true);
        restartBtn.transform.DOScale(1, 0.2f).SetUpdate(true);
        homeBtn.transform.DOScale(1, 0.2f).SetUpdate(true);
        backBtn.transform.DOScale(1, 0.2f).SetUpdate(true).OnComplete(()=> {
            SetBtnAnim(true);
            soundWin.SetActive(true);
            soundChose.SetActive(true);
            soundWin.transform.DOScale(1, 0.5f).SetUpdate(true);
            buttonSound.Select();
        });
    }

    private void SetBtnAnim(bool tf)
    {
        soundAnim.enabled = tf;
        musicAnim.enabled = tf;
        languageAnim.enabled = tf;
        backAnim.enabled = tf;
        homeAnim.enabled = tf;
        restartAnim.enabled = tf;
    }

    public void PauseBtnHighlight()
    {
        // Shares the AudioSource with the window sound, so a highlight cuts off windowIn if it is
        // still playing.
        audioSource.clip = btnHighlight;
        audioSource.Play();
    }

    private void Update()
    {
        JoystickControlAudio();
    }

    /// <summary>
    /// Reads the Audio axis for one step per push past 0.9.
    /// </summary>
    void JoystickControlAudio()
    {
        lastAxis = nowAxis;
        nowAxis = Input.GetAxis("Audio");
        // A step happens while the axis is past 0.9 and still moving outward from the last frame.
        // Readings 0.5, 0.92, 0.96, 0.96 step on the second and third frames but not the fourth.
        // The sound window wins when both windows are open.
        if (nowAxis < -0.9f && nowAxis < lastAxis)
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
        if (nowAxis > 0.9f && nowAxis > lastAxis)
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
}
