using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The title scene ("Main") built in code, as the engine would load it from its scene file: the kept
/// managers, the main camera with its screen effects, GameRoot, and UIManager with the title panel.
/// Art and sound are blank placeholders.
/// </summary>
public static class TitleScene
{
    public static void Build()
    {
        Managers();
        MainCamera().AddComponent<BloomLight>();
        UIManager ui = UI();

        GameObject panel = Panel("MainUI", ui);
        MainUI main = panel.AddComponent<MainUI>();
        main.startBtn = Button("Start", panel.transform, main.OnStartBtnClick);
        main.exitBtn = Button("Exit", panel.transform, main.OnQuitBtnClick);
        main.optionBtn = Button("Option", panel.transform, main.OnOptionBtnClick);
        main.achieveBtn = Button("Achieve", panel.transform, main.OnAchieveBtnClick);
        main.staffBtn = Button("Staff", panel.transform, main.OnStaffBtnClick);
        main.staffBtn.AddComponent<SetBtnState>();
        main.staffBtn.transform.localScale = Vector3.one;

        new GameObject("GameRoot").AddComponent<GameRoot>();
    }

    /// <summary>
    /// The managers kept across scene loads, made first so that the scripts' Awake finds them.
    /// </summary>
    public static GameObject Managers()
    {
        var managers = new GameObject("Managers");
        managers.AddComponent<LevelManager>();
        managers.AddComponent<LanguageManager>();
        managers.AddComponent<AchieveManager>();
        AudioManager audio = managers.AddComponent<AudioManager>();
        audio.musicSource = managers.AddComponent<AudioSource>();
        audio.soundSource = managers.AddComponent<AudioSource>();
        string[] clips = { "MainBGM", "UI_window", "bubble", "Btn_highlight", "StartBtn" };
        audio.audioClips = new AudioClip[clips.Length];
        for (int i = 0; i < clips.Length; i++)
            audio.audioClips[i] = AudioClip.Create(clips[i], 44100, 1, 44100, false);
        return managers;
    }

    /// <summary>
    /// The main camera with the screen effects that the panels switch.
    /// </summary>
    public static GameObject MainCamera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<Bloom>();
        cam.AddComponent<OldFilmEffect>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        return cam;
    }

    public static UIManager UI()
    {
        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.blackCanvas = Child("BlackCanvas", ui.transform).AddComponent<CanvasGroup>();
        ui.blackCanvas.alpha = 0;
        return ui;
    }

    /// <summary>
    /// A panel object under UIManager, named after its class, with its Canvas and CanvasGroup; hidden
    /// until UIManager first pushes it.
    /// </summary>
    public static GameObject Panel(string name, UIManager ui)
    {
        GameObject panel = Child(name, ui.transform);
        panel.SetActive(false);
        panel.AddComponent<Canvas>();
        panel.AddComponent<CanvasGroup>();
        return panel;
    }

    public static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// A button hidden at zero scale, as the title panel pops its buttons in.
    /// </summary>
    public static GameObject Button(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Animator>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
        go.transform.localScale = Vector3.zero;
        return go;
    }
}
