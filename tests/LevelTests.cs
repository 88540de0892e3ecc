/*
 * Plays levels through a full build of their HUD, panels, pickups, enemies and gate. It checks the
 * HUD counts, pausing, the gate's opening, the results panel, saved records, achievements and the
 * reset after a death. Load builds the scene with Build as LevelRig's hook, and Build fills the
 * fields below again on every build, reloads after Restart included. Touch and Host.Collide send
 * the physics messages to both sides, SendMessage delivers the animation events, Engine.Run moves
 * time on, and Save and Saved write and read LevelData records.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each one starts on an empty engine with its own
    /// save folder.
    /// </summary>
    public LevelTests() => Host.Fresh();

    LevelRig rig;
    LevelUI hud;
    PauseUI pause;
    AccessUI access;
    Final final;
    /// <summary>
    /// Build fills these in creation order: four keys, two gold, then enemies[0] at x = 5 and
    /// enemies[1] at x = -5.
    /// </summary>
    Key[] keys = new Key[4];
    Gold[] golds = new Gold[2];
    EnemyPro[] enemies = new EnemyPro[2];

    [Fact]
    public void HudCountsKeysAndGoldAndTipsAtTheThirdKey()
    {
        Load();
        Take(2, 1);
        Engine.Run(1f);
        Assert.Equal("2 / 5", hud.keyNumText.text);
        Assert.Equal("1 / 2", hud.goldNumText.text);
        Assert.False(keys[1].GetComponent<Collider2D>().enabled);
        Assert.Equal(0, hud.tipCanvas.alpha);
        // The tip is shown only once the count reaches three; after two keys its alpha was still
        // 0.
        Touch(rig.small, keys[2]);
        Engine.Run(1f);
        Assert.Equal("3 / 5", hud.keyNumText.text);
        Assert.Equal(1, hud.tipCanvas.alpha);
        Engine.Run(4f);
        Assert.Equal(0, hud.tipCanvas.alpha);
    }

    [Fact]
    public void PauseStopsTimeAndBackRestartHomeLeaveIt()
    {
        // Registered so that Home has a title scene to load.
        Engine.RegisterScene("Main", TitleScene.Build);
        Load();
        Pause();
        // The panel's tweens run on unscaled time while the game is stopped.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, pause.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(Vector3.one, pause.restartBtn.transform.localScale);
        Assert.Equal(Vector3.one, pause.soundWin.transform.localScale);
        // Set by hand so that Back is seen to clear it.
        rig.gm.isPause = true;
        Click(pause, "Back");
        Assert.Equal(1, Time.timeScale);
        Assert.False(rig.gm.isPause);

        // Restart reruns the scene builder, which points rig.gm, hud and pause at new objects. A
        // different GameManager therefore shows that the level was rebuilt, and the later Pause
        // calls reach the new HUD.
        GameManager before = rig.gm;
        Pause();
        Click(pause, "Restart");
        Engine.Run(2f);
        Assert.NotSame(before, rig.gm);
        Assert.Equal("Lv1_1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);

        Pause();
        Click(pause, "Home");
        Engine.Run(2f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.NotNull(Object.FindObjectOfType<MainUI>());
    }

    [Fact]
    public void ThreeKeysAtFinalWinAndAccessUISavesTheRunThenContinues()
    {
        // An empty Lv1_2 is enough for Continue to load the next level.
        Engine.RegisterScene("Lv1_2", () => { });
        Load();
        Take(3, 1);
        Touch(rig.big, final);
        Touch(rig.small, final);
        // With three keys and both players at the gate, control is taken away at once; 4.2 s lets
        // the opening finish.
        Assert.False(Con(rig.big).CanControl);
        Engine.Run(4.2f);
        Assert.Same(final.sp[2], final.signal.sprite);
        Assert.Equal(0, final.door.color.a);
        // smallPos sits 1 to the right of the gate at x = 2, so the small player ends at (3, 0,
        // 0).
        Assert.Equal(final.smallPos.position, rig.small.transform.position);
        Assert.True(rig.big.GetComponent<Animator>().GetBool("win"));

        End();
        Assert.Equal("3/ 5", access.keyNum.text);
        Assert.Equal("1/2", access.goldNum.text);
        Assert.Equal("0", access.diedTimes.text);
        Assert.Same(access.lightStar, access.starImg[0].sprite);
        Assert.Null(access.starImg[1].sprite);
        // The order is keys, gold, deaths, stars, so this run saves 3 keys, 1 gold, 0 deaths and 1
        // star.
        Assert.Equal(new[] { 3, 1, 0, 1 }, Saved(Level.Lv1_1));
        // The win also makes a record for the next level, with no keys, gold or stars and -1
        // deaths.
        Assert.Equal(new[] { 0, 0, -1, 0 }, Saved(Level.Lv1_2));
        Assert.True(Got(AchieveType.OneLifePass));
        Assert.False(Got(AchieveType.PassChap1) || Got(AchieveType.PassChap3));

        Click(access, "Continue");
        Engine.Run(4.5f);
        Assert.Equal("Lv1_2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AccessUIActsOnceAndRestartOrHomeLoadTheirScene()
    {
        foreach (string[] c in new[] { new[] { "Restart", "Lv1_1" }, new[] { "Home", "Main" } })
        {
            // A fresh world for each case, so the first case's saves and scene don't carry over.
            Host.Fresh();
            Engine.RegisterScene("Main", TitleScene.Build);
            Load();
            AccessUI shown = Win();
            Click(shown, c[0]);
            // Both players' SuccessAnimEnd pushed it once: no AccessUI is left under it.
            Assert.False(shown.GetComponent<CanvasGroup>().interactable);
            Engine.Run(2f);
            // Compared with ==, so that the Object equality operator decides whether the panel
            // went with its scene.
            Assert.True(shown == null);
            Assert.Equal(c[1], SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void AccessUIKeepsTheBestRecordAndNotTheNextLevels()
    {
        // Records: keys, gold, deaths, stars. Each run: 3 keys, 1 gold, 1 death, so 1 star.
        Save(Level.Lv1_1, 5, 0, 2, 3);
        // Lv1_2 already has a 2-star record, and the win must leave it as it is.
        Save(Level.Lv1_2, 0, 0, -1, 2);
        Load();
        Win(1);
        // Each field keeps the better value: keys max(5, 3) = 5, gold max(0, 1) = 1, deaths min(2,
        // 1) = 1 and stars max(3, 1) = 3.
        Assert.Equal(new[] { 5, 1, 1, 3 }, Saved(Level.Lv1_1));
        Assert.Equal(2, Saved(Level.Lv1_2)[3]);
        // The best record is one death, so OneLifePass stays off and ThreeLifePass is granted.
        Assert.False(Got(AchieveType.OneLifePass));
        Assert.True(Got(AchieveType.ThreeLifePass));

        Host.Fresh();
        Save(Level.Lv1_1, 0, 5, 0, 0);
        Load();
        Win(1);
        // Gold 5 and deaths 0 stay from the saved record, and 3 keys and 1 star come from this
        // run.
        Assert.Equal(new[] { 3, 5, 0, 1 }, Saved(Level.Lv1_1));
        // Granted from the saved best, not from this run's death.
        Assert.True(Got(AchieveType.OneLifePass));
    }

    [Fact]
    public void PassChapFollowsTheNextSceneAndTheLastLevelMakesNoRecord()
    {
        var chaps = new[] { AchieveType.PassChap1, AchieveType.PassChap2, AchieveType.PassChap3 };
        var levels = new[] { Level.Lv1_3, Level.Lv2_3, Level.Lv3_3 };
        for (int i = 0; i < 3; i++)
        {
            Host.Fresh();
            // Lv1_3, Lv2_3 and Lv3_3 end chapters 1 to 3, and each win must grant only its own
            // chapter's PassChap.
            Save(levels[i], 0, 0, -1, 0);
            Load(levels[i]);
            Win();
            foreach (AchieveType t in chaps)
                Assert.Equal(t == chaps[i], Got(t));
        }
        // Host.Fresh gave each pass its own save folder, so this checks the Lv3_3 run: its next
        // scene is Main, and no Main record was written.
        Assert.False(IOXml.FileExist("Main"));
    }

    [Fact]
    public void FinalOpensOnlyForTwoEntriesWithThreeKeys()
    {
        Load();
        Take(2, 0);
        Touch(rig.big, final);
        Touch(rig.small, final);
        Touch(rig.big, keys[2]);
        // Entries below three keys were not counted, and a player leaving takes one out.
        Touch(rig.big, final);
        Touch(rig.big, final, "OnTriggerExit2D");
        Touch(rig.small, final);
        Engine.Run(4.2f);
        // Only one player is counted in, so after 4.2 s the gate is still shut and the small
        // player still has control.
        Assert.True(Con(rig.small).CanControl);
        Assert.Null(final.signal.sprite);
        // A second counted entry makes two, and control goes at once.
        Touch(rig.big, final);
        Assert.False(Con(rig.small).CanControl);
    }

    [Fact]
    public void EnemyKillsAPlayerAndTheLevelIsPutBackAsItStarted()
    {
        Load();
        // enemies[1] starts at x = -5, with patrol points at -7 and -3.
        enemies[1].GetComponent<AIPatrol>().delayTime = 1.5f;
        Engine.Run(1f); // enemies[1] waits at its first point from about 0.96 s
        Touch(rig.small, keys[0]);
        EnemyPro stomped = enemies[0];
        // The contact point is set one unit above the enemy's position, and the enemy dies from
        // this contact.
        Host.Collide(rig.big.transform, stomped, stomped.transform.position + Vector3.up);
        Assert.Equal(LifeState.Die, stomped.State);
        // Moved away from its start at (1, 0, 0), so the reset can be seen to put it back.
        rig.small.transform.position = new Vector3(3, 0, 0);
        Host.Collide(rig.small.transform, enemies[1]);
        Animator anim = rig.small.GetComponent<Animator>();
        Assert.True(anim.GetBool("Dying"));
        // The small player's death takes control from the big player too, and AchieveManager
        // counts it at once.
        Assert.False(Con(rig.big).CanControl);
        Assert.Equal(1, AchieveManager.Instance.GetDiedTimes());

        // The end of the death animation starts the reset of the level; 1.4 s lets it finish.
        rig.small.SendMessage("LifeOverAnimEnd");
        Engine.Run(1.4f);
        Assert.Equal(1, rig.gm.DiedTimes);
        Assert.Equal(new Vector3(1, 0, 0), rig.small.transform.position);
        // The reset undoes this life's progress: key 0 is back, the stomped enemy patrols again
        // and the HUD reads 0 keys.
        Assert.True(keys[0].GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(LifeState.Alive, stomped.State);
        Assert.True(stomped.GetComponent<AIPatrol>().enabled);
        Assert.Equal("0 / 5", hud.keyNumText.text);
        Assert.False(anim.GetBool("Dying"));
        Assert.True(Con(rig.small).CanControl);
        Engine.Run(0.5f); // no wait is left over: back at its first point, facing as it started
        // This range is close to patrol point P0 at x = -7.
        Assert.InRange(enemies[1].transform.position.x, -7.1f, -6.5f);
        Assert.False(enemies[1].GetComponent<SpriteRenderer>().flipX);

        // Two death messages in a row raise the count from 1 to 2 only, so the second one, sent
        // while already dying, is not counted.
        rig.big.SendMessage("JumpLifeOver");
        rig.big.SendMessage("JumpLifeOver");
        Assert.Equal(2, AchieveManager.Instance.GetDiedTimes());
        Engine.Run(1.4f);
        Assert.False(rig.gm.isDying);
        Assert.True(Con(rig.big).CanControl);
    }

    /// <summary>
    /// Both players get NormalPlayer as their life component, and Build runs as the rig's hook.
    /// </summary>
    void Load(Level lv = Level.Lv1_1) => rig = LevelRig.Load<NormalPlayer, NormalPlayer>(lv, Build);

    /// <summary>
    /// Opens the pause panel from the HUD; 0.8 s lets its tweens finish.
    /// </summary>
    void Pause()
    {
        Click(hud, "Pause");
        Engine.Run(0.8f);
    }

    /// <summary>
    /// The big player takes the keys and the small player takes the gold, both in index order.
    /// </summary>
    void Take(int key, int gold)
    {
        for (int i = 0; i < key; i++)
            Touch(rig.big, keys[i]);
        for (int i = 0; i < gold; i++)
            Touch(rig.small, golds[i]);
    }

    // The win animation's events from both players.
    void End()
    {
        rig.big.SendMessage("SuccessAnimEnd");
        rig.small.SendMessage("SuccessAnimEnd");
        Engine.Run(3f);
    }

    /// <summary>
    /// Each death collides the small player with enemies[1], ends its death animation and waits 1.4
    /// s for the reset. Then come 3 keys, 1 gold and the win, and the results panel of the current
    /// build is returned.
    /// </summary>
    AccessUI Win(int deaths = 0)
    {
        for (int i = 0; i < deaths; i++)
        {
            Host.Collide(rig.small.transform, enemies[1]);
            rig.small.SendMessage("LifeOverAnimEnd");
            Engine.Run(1.4f);
        }
        Take(3, 1);
        End();
        return access;
    }

    /// <summary>
    /// Sends the message to both the player and the object, and each side gets the other's
    /// collider.
    /// </summary>
    static void Touch(GameObject player, Component c, string message = "OnTriggerEnter2D") =>
        Host.Trigger(message, player.transform, c);

    /// <summary>
    /// The button is found by its child name under the given panel, so Restart and Home can exist
    /// under both the pause and results panels.
    /// </summary>
    static void Click(Component panel, string button) => panel.transform.Find(button).GetComponent<Button>().onClick.Invoke();

    static PlayerController Con(GameObject player) => player.GetComponent<PlayerController>();

    static bool Got(AchieveType t) => AchieveManager.Instance.GetAchievementState(t);

    /// <summary>
    /// The values go in the order keys, gold, deaths, stars, and all four must be given.
    /// </summary>
    static void Save(Level lv, params int[] v) => IOXml.SaveData(lv.ToString(),
        new LevelData { keyNum = v[0], goldNum = v[1], diedTimes = v[2], starLevel = v[3] }, typeof(LevelData));

    static int[] Saved(Level lv)
    {
        var d = (LevelData)IOXml.LoadData(lv.ToString(), typeof(LevelData));
        return new[] { d.keyNum, d.goldNum, d.diedTimes, d.starLevel };
    }

    static T Add<T>(string name, Transform parent) where T : Component => Host.Go(name, parent).AddComponent<T>();

    /// <summary>
    /// The panel is named after its type and is hidden at alpha 0 before its component is added.
    /// </summary>
    static T Panel<T>(LevelRig r) where T : UIBase
    {
        GameObject go = TitleScene.Panel(typeof(T).Name, r.ui);
        go.GetComponent<CanvasGroup>().alpha = 0;
        return go.AddComponent<T>();
    }

    // The level's own objects: HUD, pause, results and loading panels, pickups, enemies and the gate.
    void Build(LevelRig r)
    {
        Transform t = r.gm.gameCanvas.transform;
        hud = t.gameObject.AddComponent<LevelUI>();
        hud.keyNumText = Add<Text>("Keys", t);
        hud.goldNumText = Add<Text>("Gold", t);
        hud.tipCanvas = Add<CanvasGroup>("Tip", t);
        hud.tipCanvas.alpha = 0;
        TitleScene.Button("Pause", t, hud.OnPauseBtnClick);

        pause = Panel<PauseUI>(r);
        t = pause.transform;
        pause.gameObject.AddComponent<AudioSource>();
        pause.soundBtn = TitleScene.Button("Sound", t, pause.OnSoundBtnClick);
        pause.musicBtn = TitleScene.Button("Music", t, pause.OnMusicBtnClick);
        pause.languageBtn = TitleScene.Button("Language", t, pause.OnLanguageBtnClick);
        pause.restartBtn = TitleScene.Button("Restart", t, pause.OnRestartBtnClick);
        pause.homeBtn = TitleScene.Button("Home", t, pause.OnHomeBtnClick);
        pause.backBtn = TitleScene.Button("Back", t, pause.OnBackBtnClick);
        // Makes a window holding a slider named Sd, and keeps the window rather than the slider.
        pause.soundWin = Add<Slider>("Sd", Host.Go("SoundWin", t).transform).transform.parent.gameObject;
        pause.musicWin = Add<Slider>("Sd", Host.Go("MusicWin", t).transform).transform.parent.gameObject;
        pause.soundChose = Host.Go("SoundChose", t);
        pause.musicChose = Host.Go("MusicChose", t);
        pause.noSound = Add<Image>("NoSound", t);
        pause.noMusic = Add<Image>("NoMusic", t);
        pause.languageImg = Add<Image>("LanguageImg", t);
        pause.languageSp = new[] { new Sprite(), new Sprite() };

        access = Panel<AccessUI>(r);
        t = access.transform;
        access.keyNum = Add<Text>("KeyNum", t);
        access.goldNum = Add<Text>("GoldNum", t);
        access.diedTimes = Add<Text>("DiedTimes", t);
        access.accessCG = Add<CanvasGroup>("Access", t);
        access.starImg = new[] { Add<Image>("Star", t), Add<Image>("Star", t), Add<Image>("Star", t) };
        access.lightStar = new Sprite();
        access.myCam = Add<Camera>("AccessCam", t);
        access.expression = Host.Go("Expression", t);
        access.expression.AddComponent<Image>();
        access.myExSp = new Sprite[4];
        access.nextLevelBtn = TitleScene.Button("Continue", t, access.OnContinueBtnClick).GetComponent<Button>();
        TitleScene.Button("Restart", t, access.OnRestartBtnClick);
        TitleScene.Button("Home", t, access.OnHomeBtnClick);
        Panel<LoadingUI>(r);

        for (int i = 0; i < 4; i++)
            keys[i] = Pickup<Key>();
        for (int i = 0; i < 2; i++)
            golds[i] = Pickup<Gold>();
        for (int i = 0; i < 2; i++)
            enemies[i] = Enemy(i == 0 ? 5 : -5);

        // The gate stands at x = 2 with three signal sprites; bigPos is at its origin and smallPos
        // 1 to its right.
        final = Add<Final>("Final", null);
        final.transform.position = new Vector3(2, 0, 0);
        final.gameObject.AddComponent<BoxCollider2D>();
        final.sp = new[] { new Sprite(), new Sprite(), new Sprite() };
        final.signal = Add<SpriteRenderer>("Signal", final.transform);
        final.door = Add<SpriteRenderer>("Door", final.transform);
        final.foggyLight = Add<FoggyLight>("Light", final.transform);
        final.bigPos = Host.Go("BigPos", final.transform).transform;
        final.smallPos = Host.Go("SmallPos", final.transform).transform;
        final.smallPos.localPosition = new Vector3(1, 0, 0);
    }

    static T Pickup<T>() where T : PickObject
    {
        GameObject go = Host.Go(typeof(T).Name);
        go.AddComponent<SpriteRenderer>();
        // A trigger collider, so players reach a pickup through OnTriggerEnter2D rather than
        // through a collision.
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        go.AddComponent<Animator>();
        return go.AddComponent<T>();
    }

    static EnemyPro Enemy(float x)
    {
        GameObject go = Host.Go("Enemy", null, "Enemy");
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Animator>();
        AIPatrol patrol = go.AddComponent<AIPatrol>();
        // P0 and P1 sit 2 to either side of the start, which gives -7 and -3 for the enemy at x =
        // -5.
        patrol.patrolPos = new List<Transform> { Host.Go("P0").transform, Host.Go("P1").transform };
        patrol.patrolPos[0].position = new Vector3(x - 2, 0, 0);
        patrol.patrolPos[1].position = new Vector3(x + 2, 0, 0);
        EnemyPro enemy = go.AddComponent<EnemyPro>();
        enemy.groundDectataion = go.transform;
        return enemy;
    }
}
