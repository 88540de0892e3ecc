/*
 * Builds a two-player level scene in code and hands back a rig that points at its objects. Load
 * registers a builder under the level's name and loads it through Host, and that builder fills the
 * rig while the scene is built. It sets LevelManager's current and next level, then the camera
 * with its effects, the ground, both players from Player, and GameManager holding them, and it
 * runs the caller's hook last. The same builder runs again whenever the scene reloads, so after a
 * reload the rig's fields point at the new scene's objects.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// A level scene built in code: the kept managers, the main camera with CameraController, UIManager,
/// the ground, the two players with the given life components, and GameManager holding them.
/// </summary>
public class LevelRig
{
    public const int GroundLayer = 8;
    public GameManager gm;
    public GameObject big, small, ground;
    public Camera cam;
    public UIManager ui;

    public static LevelRig Load<TBig, TSmall>(Level level = Level.Lv1_1, Action<LevelRig> extra = null)
        where TBig : Component where TSmall : Component
    {
        var rig = new LevelRig();
        Host.Load(level.ToString(), () =>
        {
            LevelManager levels = TitleScene.Managers().GetComponent<LevelManager>();
            levels.thisScene = level;
            // Lv3_3 is the last level, so it leads to Main; any other level goes on to the enum's
            // next value, as Lv1_1 goes to Lv1_2.
            levels.nextScene = level == Level.Lv3_3 ? Level.Main : level + 1;
            GameObject camGo = TitleScene.MainCamera();
            camGo.AddComponent<Blur>();
            camGo.AddComponent<Grayscale>();
            camGo.AddComponent<VignetteAndChromaticAberration>();
            camGo.AddComponent<CameraController>().m_MaxSize = 8;
            camGo.transform.position = new Vector3(0, 0, -10);
            rig.cam = camGo.GetComponent<Camera>();
            rig.ui = TitleScene.UI();
            rig.ground = Host.Go("Ground");
            // Layer 8 matches each player's whatIsGround mask, 1 << 8 = 256.
            rig.ground.layer = GroundLayer;
            // A 100 by 1 box centred at y = -1 has its top at y = -0.5, which is where each
            // player's groundCheck sits when the player stands at y = 0.
            rig.ground.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);
            rig.ground.transform.position = new Vector3(0, -1, 0);
            rig.big = Player<TBig>("BigPlayer", JumpKey.BigJump, Horkey.BigHor, -1);
            rig.small = Player<TSmall>("SmallPlayer", JumpKey.SmallJump, Horkey.SmallHor, 1);
            rig.gm = Host.Go("GameManager").AddComponent<GameManager>();
            // Both arrays put the big player at index 0 and the small player at index 1.
            rig.gm.player = new[] { rig.big, rig.small };
            rig.gm.anim = new[] { rig.big.GetComponent<Animator>(), rig.small.GetComponent<Animator>() };
            rig.gm.weatherGo = Host.Go("Weather");
            rig.gm.gameCanvas = Host.Go("GameCanvas");
            rig.gm.touchCanvas = Host.Go("TouchCanvas");
            rig.gm.distortGo = Host.Go("Distort");
            // The hook runs after GameManager and its objects are set, so it can reach r.gm and
            // its canvases.
            extra?.Invoke(rig);
        });
        return rig;
    }

    static GameObject Player<T>(string name, JumpKey jump, Horkey hor, float x) where T : Component
    {
        GameObject go = Host.Go(name, null, "Player");
        go.transform.position = new Vector3(x, 0, 0);
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        rb.mass = 2;
        rb.gravityScale = 6.1f;
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Animator>();
        PlayerController con = go.AddComponent<PlayerController>();
        con.spRender = go.AddComponent<SpriteRenderer>();
        con.groundCheck = Host.Go("GroundCheck", go.transform).transform;
        con.groundCheck.localPosition = new Vector3(0, -0.5f, 0);
        // A one-bit mask: only the ground's layer counts as ground.
        con.whatIsGround = 1 << GroundLayer;
        con.jumpKey = jump;
        con.horKey = hor;
        con.jumpAud = new[] { "Jump" };
        go.AddComponent<T>();
        return go;
    }
}
