/*
 * Drives the title scene and its panels through button clicks, one-frame inputs and engine time.
 * It checks the fades, the chapter and level choice, the options, the achievement screen and
 * notices, quitting, and the managers that outlive scene loads. Title builds Main with TitleScene
 * plus the chooser, options, achievements, loading panel and a notice, then runs 1 s so the menu
 * is ready. The builder helpers give each panel the fields and buttons its component reads.
 * Records saved through IOXml before Title decide what is unlocked and what is already owned.
 */
using System.Collections.Generic;
using System.Linq;
using DigitalRuby.WeatherMaker;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    public MenuTests() => Host.Fresh();

    [Fact]
    public void StartEntersTheTitlePanelWithItsMusic()
    {
        // Only TitleScene's own build, without the extra panels that Title adds.
        Host.Load("Main", TitleScene.Build);
        Engine.Run(1f);

        MainUI main = Object.FindObjectOfType<MainUI>();
        Assert.True(main.GetComponent<CanvasGroup>().interactable);
        Assert.Equal(Vector3.one, main.startBtn.transform.localScale);
        Assert.Equal(Vector3.one, main.achieveBtn.transform.localScale);
        // Once the title panel is in, the start button holds the selection.
        Assert.Equal(main.startBtn, EventSystem.current.currentSelectedGameObject);
        Assert.Equal("MainBGM", AudioManager.Instance.musicSource.clip.name);
        Assert.True(AudioManager.Instance.musicSource.isPlaying);
    }

    [Fact]
    public void CreditsToggleOnlyOnceTheirAnimationReports()
    {
        MainUI main = Title();
        var got = new List<AchieveType>();
        // Records each achievement as it is announced, so the test can show Producer is announced
        // only once.
        AchieveManager.Instance.GetAchievementEvent += got.Add;
        Animator anim = main.staffBtn.GetComponent<Animator>();

        Click(main.staffBtn);
        Click(main.staffBtn); // still opening: ignored
        Assert.True(anim.GetBool("click"));
        // This animation event marks the end of the opening; only after it does Menu close the
        // credits.
        main.staffBtn.SendMessage("SetStateTrue");
        Press("Menu");
        Press("Menu"); // still closing: ignored
        Assert.False(anim.GetBool("click"));
        main.staffBtn.SendMessage("SetStateFalse");
        Press("Menu");
        Assert.True(anim.GetBool("click"));
        Assert.True(AchieveManager.Instance.GetAchievementState(AchieveType.Producer));
        // The credits were opened twice, but got holds Producer only once.
        Assert.Equal(new[] { AchieveType.Producer }, got);
    }

    [Fact]
    public void StartFadesToTheChaptersWhereAnOpenOneOpensItsWindow()
    {
        MainUI main = Title();
        ChooseUI choose = Panel<ChooseUI>();
        CanvasGroup black = UIManager.Instance.blackCanvas, menu = CG(main);

        Click(main.startBtn);
        // 0.3 s into the fade the black cover is about half opaque; the chapters appear under it
        // by 0.7 s, and by 1.4 s the cover has cleared.
        Engine.Run(0.3f);
        Assert.InRange(black.alpha, 0.3f, 0.7f);
        Assert.False(choose.sunShine.activeSelf);
        Engine.Run(0.4f);
        Assert.True(choose.sunShine.activeSelf);
        Assert.Equal(0, menu.alpha);
        Assert.False(menu.interactable);
        Engine.Run(0.7f);
        Assert.Equal(0, black.alpha);
        Assert.True(choose.chapterBtn[0].interactable); // Lv1_1 is made on first start
        // Chapter 2's first level, Lv2_1, has no record, so its button stays off.
        Assert.False(choose.chapterBtn[1].interactable);

        Click(choose.chapterBtn[0].gameObject);
        Engine.Run(0.6f);
        // Within 0.6 s, opening chapter 1 starts its weather at intensity 0.2.
        Assert.Equal(0.2f, choose.weather[0].GetComponent<WeatherMakerFallingParticleScript2D>().Intensity);
        Assert.True(choose.chapWin[0].activeSelf);

        // The first Back closes the chapter window at once and turns the weather off within 0.6 s;
        // the second Back returns to the menu.
        Click(choose.gameObject, "Back");
        Assert.False(choose.chapWin[0].activeSelf);
        Engine.Run(0.6f);
        Assert.False(choose.weather[0].activeSelf);
        Assert.True(choose.chapCG.interactable);
        Click(choose.gameObject, "Back");
        Engine.Run(0.7f);
        Assert.True(menu.interactable);
    }

    [Fact]
    public void ALevelCardShowsItsSavedStarsAndTheArrowsCycleThePages()
    {
        // A 2-star record for Lv1_1 shows as two light stars and one dark one.
        Save("Lv1_1", 2);
        ChooseUI choose = OpenChapter(0);
        ChapterUI win = choose.chapWin[0].GetComponent<ChapterUI>();
        LevelProperty card = win.myLevel[0].GetComponent<LevelProperty>();
        Button start = choose.startGo.GetComponent<Button>();
        Assert.False(start.interactable); // not before the scale-in ends

        Engine.Run(0.5f);
        Assert.Equal(new[] { card.lightStar, card.lightStar, card.darkStar }, card.starImg.Select(i => i.sprite));
        Assert.True(start.interactable);
        // Showing the card also sets LevelManager's next scene to the card's level.
        Assert.Equal(Level.Lv1_1, LevelManager.Instance.nextScene);

        // Page 1 is Lv1_2, which has no record, so its card shows the lock and Start goes off.
        Click(win.next);
        Assert.True(win.myLevel[1].GetComponent<LevelProperty>().lockedHem.activeSelf);
        Engine.Run(0.6f);
        Assert.False(start.interactable);
        // Pages wrap: from page 1, Last goes to 0 and then to 2, and Next from 2 comes back to 0.
        Click(win.last);
        Click(win.last);
        Assert.Equal(new[] { false, false, true }, win.myLevel.Select(p => p.activeSelf));
        Click(win.next);
        Assert.True(win.myLevel[0].activeSelf);
    }

    [Fact]
    public void StartLoadsTheChosenLevelAfterTheLoadingFade()
    {
        // Saves records for Lv3_1, which opens chapter 3, and for Lv3_3, the level that will be
        // started.
        Save("Lv3_1");
        Save("Lv3_3");
        Engine.RegisterScene("Lv3_3", () => new GameObject("Level"));
        ChooseUI choose = OpenChapter(2);
        Assert.True(choose.chapterBtn[2].interactable);
        Assert.Equal(0.25f, choose.weather[2].GetComponent<WeatherMakerFallingParticleScript2D>().Intensity);
        // Last from the first page wraps round to page 2, which is Lv3_3's card.
        Click(choose.chapWin[2].GetComponent<ChapterUI>().last);
        Engine.Run(0.5f);

        Click(choose.startGo);
        // The level is not loaded during the first 1.1 s of the loading fade, and by 2.0 s it is.
        Engine.Run(1.1f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name); // not before the fade ends
        Assert.Equal("UI", Find<LoadingUI>().GetComponent<Canvas>().sortingLayerName);
        Engine.Run(0.9f);
        Assert.Equal("Lv3_3", SceneManager.GetActiveScene().name);
        Assert.Equal(Level.Lv3_3, LevelManager.Instance.thisScene);
        Assert.Equal(Level.Main, LevelManager.Instance.nextScene); // the title comes after the last level
    }

    [Fact]
    public void OptionsStepTheVolumesDownToMuteSwitchTheLanguageAndPop()
    {
        MainUI main = Title();
        OptionUI o = Panel<OptionUI>();
        AudioManager audio = AudioManager.Instance;
        Press("Cancel"); // the options, never opened yet, don't take it
        Assert.True(CG(main).interactable);
        Click(main.optionBtn);
        Engine.Run(1.4f);
        Slider music = o.musicWin.GetComponentInChildren<Slider>(), sound = o.soundWin.GetComponentInChildren<Slider>();

        // Setting the slider fires onValueChanged, which calls SetBGVolume as it is wired in
        // VolumeWindow.
        music.value = 0;
        Assert.Equal(0, audio.BGVolume);
        Assert.True(o.noMusic.enabled);
        // Each Minus or Add moves the value by 0.2 and the slider clamps at 0, so five Minus
        // clicks reach 0 from anywhere in 0..1.
        for (int i = 0; i < 5; i++)
            Click(o.soundWin, "Minus");
        Assert.Equal(0, audio.ADVolume);
        Assert.True(o.noSound.enabled);
        Click(o.soundWin, "Add");
        Assert.Equal(0.2f, audio.ADVolume);
        Assert.False(o.noSound.enabled);
        // An axis held over two frames steps once, from 0.2 to 0.4; going back to 0 between two -1
        // frames gives two steps, down to 0.
        Axis(1);
        Axis(1); // held: one step
        Assert.Equal(0.4f, sound.value);
        Axis(-1);
        Axis(0);
        Axis(-1);
        Assert.Equal(0, audio.ADVolume);
        Click(o.musicBtn); // the axis moves the open window only
        Axis(1);
        Assert.Equal(0.2f, audio.BGVolume);
        Assert.Equal(0, sound.value);

        Press("Menu"); // the credits are not toggled under the options
        Assert.False(main.staffBtn.GetComponent<Animator>().GetBool("click"));
        // The language does not start as English, so one click switches it to English and shows
        // the second sprite.
        Click(o.languageBtn);
        Assert.Equal(Language.English, LanguageManager.Instance.language);
        Assert.Same(o.languageSp[1], o.languageImg.sprite);

        // Back, then opening the options again, then Cancel: Cancel pops the options and gives the
        // menu its input back.
        Click(o.backBtn);
        Click(main.optionBtn);
        Press("Cancel");
        Assert.False(CG(o).interactable);
        Assert.True(CG(main).interactable);
    }

    [Fact]
    public void TheAchievementScreenLightsOwnedSymbolsAndCapsItsBars()
    {
        // 25 deaths and 3 crashes, with Producer already owned.
        var data = new AchieveData { diedTimes = 25, crashTimes = 3 };
        data.achieved[(int)AchieveType.Producer] = true;
        IOXml.SaveData("AchieveData", data, typeof(AchieveData));
        Save("Lv1_2", 3);
        Save("Lv2_1", 2);
        MainUI main = Title();
        AchieveUI a = Panel<AchieveUI>();
        CanvasGroup menu = CG(main);

        Click(main.achieveBtn);
        // An owned symbol is tinted with 255 in every channel; unowned ones keep the grey that
        // Achievements gave them.
        Assert.Equal(new Color(255, 255, 255, 255), a.symbol[16].color);
        Assert.Equal(Color.grey, a.symbol[15].color);
        // Each bar is progress toward a goal, capped at 1: stars 5 of 27 (3 + 2 saved), deaths 25
        // over 20 capped to 1, then 25/50 = 0.5, 25/100 = 0.25 and crashes 3/10 = 0.3.
        Assert.Equal(new[] { 5 / 27f, 1, 0.5f, 0.25f, 0.3f },
            new[] { a.starSd, a.die20Sd, a.die50Sd, a.die100Sd, a.crashSd }.Select(s => s.value));
        // The texts are capped the same way, so 25 deaths reads 20 / 20 on the first bar.
        Assert.Equal(new[] { "5 / 27", "20 / 20", "25 / 50", "25 / 100", "3 / 10" },
            new[] { a.starTxt, a.die20Txt, a.die50Txt, a.die100Txt, a.crashTxt }.Select(t => t.text));
        Assert.True(menu.interactable); // the menu stays under the screen

        // After Back, Options is pushed as usual and the menu loses its input.
        Click(a.gameObject, "Back");
        Click(main.optionBtn);
        Assert.False(menu.interactable);
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        MainUI main = Title();
        bool quit = false;
        Application.quitting += () => quit = true;
        Click(main.exitBtn);
        Assert.True(quit);
    }

    [Fact]
    public void AchievementNoticesFadeInInTheCurrentLanguage()
    {
        MainUI main = Title();
        LevelAchievement n = Find<LevelAchievement>();
        CanvasGroup cg = CG(n);
        Click(main.staffBtn);
        // The notice shows symbol 16, the credits one, with its text in the starting language.
        Assert.Same(n.symbol[16], n.img.sprite);
        Assert.Equal("点开制作人名单", n.subText.text);
        // It fades in over about 0.9 s, holds, and is gone 4.7 s after the click.
        Engine.Run(0.4f);
        Assert.InRange(cg.alpha, 0.3f, 0.7f);
        Engine.Run(0.5f);
        Assert.Equal(1, cg.alpha);
        Engine.Run(3.8f);
        Assert.Equal(0, cg.alpha);

        // The options are opened and their language button switches to English before the level
        // loads.
        Click(main.optionBtn);
        Click(Panel<OptionUI>().languageBtn);
        // A first crash in a level, told in English.
        CollisionTrigger pad = null;
        LevelRig rig = LevelRig.Load<NormalPlayer, NormalPlayer>(Level.Lv1_1, r =>
        {
            // The level gets a notice of its own, which is found again after the load.
            Notice();
            pad = Host.Go("Pad", r.big.transform).AddComponent<CollisionTrigger>();
        });
        // The big player moves upward while its pad touches the small player; this shows as the
        // first crash, with symbol 14.
        rig.big.GetComponent<Rigidbody2D>().velocity = Vector2.up;
        pad.SendMessage("OnTriggerStay2D", rig.small.GetComponent<Collider2D>());
        n = Find<LevelAchievement>();
        Assert.Same(n.symbol[14], n.img.sprite);
        Assert.Equal("Crash for the first time", n.subText.text);
    }

    [Fact]
    public void TheManagersAndTheirRecordsOutliveTitleReloadsAndRestarts()
    {
        MainUI main = Title();
        Click(main.staffBtn);
        AchieveManager kept = AchieveManager.Instance;
        // Reloading Main builds the managers again, and the asserts below show that the first
        // instances are the ones kept.
        SceneManager.LoadScene("Main"); // Home: the new copies of the managers go away
        Engine.Run(1f);
        Assert.Same(kept, AchieveManager.Instance);
        Assert.True(LevelManager.Instance && AudioManager.Instance && LanguageManager.Instance);
        Assert.True(CG(Find<MainUI>()).interactable);
        Click(Find<MainUI>().startBtn);
        Engine.Run(1.4f);
        Click(Panel<ChooseUI>().chapterBtn[0].gameObject);
        Engine.Run(0.6f); // the chapter window is open; it tweens again as the world ends

        Engine.Reset(); // the program ends; the save folder stays
        // The save folder is the same, so Producer comes back from disk and a second credits click
        // announces nothing.
        main = Title();
        Assert.Equal(Vector3.one, main.startBtn.transform.localScale);
        var got = new List<AchieveType>();
        AchieveManager.Instance.GetAchievementEvent += got.Add;
        Assert.True(AchieveManager.Instance.GetAchievementState(AchieveType.Producer));
        Click(main.staffBtn);
        Assert.Empty(got);
    }

    [Fact]
    public void PoppingAnEmptyPanelStackDoesNothing()
    {
        MainUI main = Title();
        // Once the title panel is popped it has no input, and popping past the empty stack neither
        // throws nor changes anything.
        UIManager.Instance.PopUIPanel();
        UIManager.Instance.PopUIPanel();
        Assert.False(CG(main).interactable);
    }

    static void Click(GameObject go, string child = null) =>
        (child == null ? go : go.transform.Find(child).gameObject).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Down for one frame and up for the next, so each call is a fresh press rather than a held
    /// button.
    /// </summary>
    static void Press(string button)
    {
        Input.SetButton(button, true);
        Engine.Step();
        Input.SetButton(button, false);
        Engine.Step();
    }

    /// <summary>
    /// Sets the Audio axis and runs one frame with it.
    /// </summary>
    static void Axis(float value) { Input.SetAxis("Audio", value); Engine.Step(); }

    /// <summary>
    /// A level record with only a star count; its other fields keep their defaults.
    /// </summary>
    static void Save(string level, int stars = 0) => IOXml.SaveData(level, new LevelData { starLevel = stars }, typeof(LevelData));

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    // Panels are hidden until first pushed, so they are found under UIManager by name.
    static T Panel<T>() => UIManager.Instance.transform.Find(typeof(T).Name).GetComponent<T>();

    static CanvasGroup CG(Component c) => c.GetComponent<CanvasGroup>();

    /// <summary>
    /// 1.3 s covers the start fade, and 0.6 s covers the chapter window's opening.
    /// </summary>
    static ChooseUI OpenChapter(int i)
    {
        Click(Title().startBtn);
        Engine.Run(1.3f);
        ChooseUI choose = Panel<ChooseUI>();
        Click(choose.chapterBtn[i].gameObject);
        Engine.Run(0.6f);
        return choose;
    }

    // The title scene with all its panels and a notice, ready for input.
    static MainUI Title()
    {
        Host.Load("Main", () =>
        {
            TitleScene.Build();
            UIManager ui = Find<UIManager>();
            Choose(TitleScene.Panel("ChooseUI", ui));
            Options(TitleScene.Panel("OptionUI", ui));
            Achievements(TitleScene.Panel("AchieveUI", ui));
            TitleScene.Panel("LoadingUI", ui).AddComponent<LoadingUI>();
            Notice();
        });
        // 1 s lets the title panel finish coming in before any input.
        Engine.Run(1f);
        return Find<MainUI>();
    }

    static void Choose(GameObject p)
    {
        ChooseUI c = p.AddComponent<ChooseUI>();
        // The chapter buttons sit under chapCG, which starts at alpha 0 until the fade shows it.
        c.chapCG = Add<CanvasGroup>(p);
        c.chapCG.alpha = 0;
        c.startGo = Btn(p, "Start", c.OnStartBtnClick);
        Btn(p, "Back", c.OnBackBtnClick);
        c.camPos = Go(p).transform;
        c.symbol = Add<Image>(p).gameObject;
        c.symbol.AddComponent<CanvasGroup>();
        c.symSp = Sprites(3);
        c.sunShine = Go(p);
        c.sunShine.SetActive(false);
        c.weather = new GameObject[3];
        c.chapterBtn = new Button[3];
        c.chapWin = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject w = c.weather[i] = Go(p);
            // Chapter 2's weather is a thunder sprite; chapters 1 and 3 get a WeatherMaker
            // component whose Intensity the tests read.
            if (i == 1)
                c.thunderSp = w.AddComponent<SpriteRenderer>();
            else
                w.AddComponent<WeatherMakerFallingParticleScript2D>();
            w.SetActive(false);

            // b is declared first so that the click handler can pass its own button to
            // OnChapterBtnClick.
            GameObject b = null;
            b = Btn(c.chapCG.gameObject, "Chap", () => c.OnChapterBtnClick(b));
            // chapNum counts from 1.
            b.AddComponent<ChapProperty>().chapNum = i + 1;
            c.chapterBtn[i] = b.GetComponent<Button>();

            GameObject win = Go(p);
            ChapterUI cu = win.AddComponent<ChapterUI>();
            cu.chapCG = c.chapCG;
            cu.back = Go(win);
            cu.last = Btn(win, "Last", cu.LastLevel);
            cu.next = Btn(win, "Next", cu.NextLevel);
            // Each chapter has three cards, Lv1_1 + 3i + j, so chapter 3 holds Lv3_1 to Lv3_3;
            // only the first card starts active.
            cu.myLevel = Enumerable.Range(0, 3).Select(j => Card(win, Level.Lv1_1 + 3 * i + j, j == 0)).ToArray();
            win.SetActive(false);
            c.chapWin.Add(win);
        }
    }

    static GameObject Card(GameObject win, Level level, bool shown)
    {
        LevelProperty card = Add<LevelProperty>(win);
        GameObject go = card.gameObject;
        card.level = level;
        card.lockedHem = Go(go);
        card.lockedNum = Go(go);
        card.unlocked = Go(go);
        card.accessCG = Add<CanvasGroup>(go);
        card.darkStar = new Sprite();
        card.lightStar = new Sprite();
        card.starImg = Enumerable.Range(0, 3).Select(k => Add<Image>(go)).ToArray();
        foreach (Image star in card.starImg)
            star.sprite = card.darkStar;
        // Cards start at scale 0 with every star dark, so any light star seen in a test comes from
        // a saved record.
        go.transform.localScale = Vector3.zero;
        go.SetActive(shown);
        return go;
    }

    static void Options(GameObject p)
    {
        OptionUI o = p.AddComponent<OptionUI>();
        o.soundWin = VolumeWindow(p, o, o.SetSdVolume);
        o.musicWin = VolumeWindow(p, o, o.SetBGVolume);
        o.soundBtn = Btn(p, "Sound", o.OnSoundBtnClick);
        o.musicBtn = Btn(p, "Music", o.OnMusicBtnClick);
        o.languageBtn = Btn(p, "Language", o.OnLanguageBtnClick);
        o.backBtn = Btn(p, "Back", o.OnBackBtnClick);
        o.soundChose = Go(p);
        o.musicChose = Go(p);
        o.fallenLeveas = Go(p);
        o.noSound = Add<Image>(p);
        o.noMusic = Add<Image>(p);
        o.languageImg = Add<Image>(p);
        o.languageSp = Sprites(2);
    }

    // A volume window: its slider wired to the setter as in the Inspector, and its step buttons.
    static GameObject VolumeWindow(GameObject p, OptionUI o, UnityAction set)
    {
        GameObject w = Go(p);
        Slider sd = Add<Slider>(w);
        // The listener drops the new value and only calls the setter.
        sd.onValueChanged.AddListener(v => set());
        Btn(w, "Add", () => o.AddVolumn(sd));
        Btn(w, "Minus", () => o.MinusVolumn(sd));
        // The window stays hidden at scale 0 until it is opened.
        w.transform.localScale = Vector3.zero;
        return w;
    }

    static void Achievements(GameObject p)
    {
        AchieveUI a = p.AddComponent<AchieveUI>();
        // Seventeen symbols, all grey; the screen recolours the owned ones.
        a.symbol = Enumerable.Range(0, 17).Select(i => Add<Image>(p)).ToArray();
        foreach (Image s in a.symbol)
            s.color = Color.grey;
        a.starSd = Add<Slider>(p); a.starTxt = Add<Text>(p);
        a.die20Sd = Add<Slider>(p); a.die20Txt = Add<Text>(p);
        a.die50Sd = Add<Slider>(p); a.die50Txt = Add<Text>(p);
        a.die100Sd = Add<Slider>(p); a.die100Txt = Add<Text>(p);
        a.crashSd = Add<Slider>(p); a.crashTxt = Add<Text>(p);
        Btn(p, "Back", a.OnBackBtnClick);
    }

    // The achievement notice, hidden.
    static void Notice()
    {
        // A root object outside UIManager, hidden at alpha 0 until a notice fades it in.
        var go = new GameObject("LevelAchievement");
        go.AddComponent<CanvasGroup>().alpha = 0;
        LevelAchievement n = go.AddComponent<LevelAchievement>();
        n.img = Add<Image>(go);
        n.mainText = Add<Text>(go);
        n.subText = Add<Text>(go);
        n.symbol = Sprites(17);
    }

    /// <summary>
    /// Every helper part is named Part, so only buttons can be found by name.
    /// </summary>
    static GameObject Go(GameObject parent) => TitleScene.Child("Part", parent.transform);

    static GameObject Btn(GameObject parent, string name, UnityAction onClick) => TitleScene.Button(name, parent.transform, onClick);

    static T Add<T>(GameObject parent) where T : Component => Go(parent).AddComponent<T>();

    /// <summary>
    /// Gives n separate sprites, so Assert.Same can tell each one apart.
    /// </summary>
    static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(_ => new Sprite()).ToArray();
}
