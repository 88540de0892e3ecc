using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// One in each level: the run's keys, gold and deaths, the players' control, and putting the level
/// back as it started after a death.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Set in Awake and never cleared, so LevelUI can still unsubscribe while the scene unloads.
    public static GameManager Instance;

    // player and anim must be in the same order.
    public GameObject[] player;
    public Animator[] anim;
    public GameObject weatherGo;
    public GameObject gameCanvas;
    public GameObject touchCanvas;
    public GameObject distortGo;

    public bool isPause;
    public bool isDying;

    public int KeyNum { get; set; }
    public int GoldNum { get; set; }
    public int DiedTimes { get; set; }
    public int starLevel { get; set; }
    public int totalGoldNum { get; set; }

    public event Action KeyNumAddEvent;
    public event Action GoldNumAddEvent;
    public event Action KeyTipEvent;

    private CameraController camCon;
    private bool isSuccess;
    // Start positions of the players and of every body with a Rigidbody2D.
    private Dictionary<Transform, Vector3> startPos = new Dictionary<Transform, Vector3>();

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        totalGoldNum = FindObjectsOfType<Gold>().Length;
        camCon = Camera.main.GetComponent<CameraController>();
        foreach (Rigidbody2D rb in FindObjectsOfType<Rigidbody2D>())
            startPos[rb.transform] = rb.transform.position;
        foreach (GameObject go in player)
            startPos[go.transform] = go.transform.position;
    }

    public void AddKeyNum()
    {
        KeyNum++;
        KeyNumAddEvent?.Invoke();
        // Three keys open the final gate.
        if (KeyNum == 3)
            KeyTipEvent?.Invoke();
    }

    public void AddGoldNum()
    {
        GoldNum++;
        GoldNumAddEvent?.Invoke();
    }

    public void AddDiedTimes()
    {
        DiedTimes++;
    }

    public void SetGameCanvas(bool tf)
    {
        gameCanvas.SetActive(tf);
    }

    public void SetTouchCanvas(bool tf)
    {
        touchCanvas.SetActive(tf);
    }

    public void SetDistort(bool tf)
    {
        distortGo.SetActive(tf);
    }

    public void SetPlayerCon(bool tf)
    {
        foreach (GameObject go in player)
            go.GetComponent<PlayerController>().CanControl = tf;
    }

    public void ResetPlayerAnim()
    {
        foreach (Animator a in anim)
        {
            a.SetFloat("Speed", 0);
            a.SetFloat("vSpeed", 0);
            a.SetBool("IsGrounded", true);
        }
    }

    public void ResetPlayerRb()
    {
        foreach (GameObject go in player)
        {
            // A player turned into a moving platform has no Rigidbody2D.
            Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
            if (rb != null)
                rb.velocity = Vector2.zero;
        }
    }

    public void ResetPlayerPro()
    {
        foreach (GameObject go in player)
        {
            ElementProperty ele = go.GetComponent<ElementProperty>();
            if (ele != null)
                ele.ElementPro = ele.initialPro;
            MagProperty mag = go.GetComponent<MagProperty>();
            if (mag != null)
                mag.MagPro = mag.initialPro;
        }
    }

    public void SetCamCon(bool tf)
    {
        camCon.enabled = tf;
    }

    /// <summary>
    /// Turns a transformed big player back, as TransitionTrigger does.
    /// </summary>
    public void ResetBigTransPf()
    {
        foreach (GameObject go in player)
        {
            TPlayerPro tPlayer = go.GetComponent<TPlayerPro>();
            if (tPlayer != null && tPlayer.TransState == TransitionState.trans)
            {
                tPlayer.StopAllCoroutines();
                if (tPlayer.readyToMove)
                    tPlayer.MovingPfToPlayer();
                else
                    tPlayer.BackToPlayer();
            }
        }
    }

    public void SetBigPlayerTrans(bool tf)
    {
        foreach (GameObject go in player)
        {
            TPlayerPro tPlayer = go.GetComponent<TPlayerPro>();
            if (tPlayer != null)
                tPlayer.canTrans = tf;
        }
    }

    public void SetBigPlayerMagic(bool tf)
    {
        foreach (GameObject go in player)
        {
            BigMagic magic = go.GetComponentInChildren<BigMagic>();
            if (magic == null)
                continue;
            magic.canMagic = tf;
            // Switching off also ends the tether and hides the field.
            if (!tf)
            {
                if (magic.IsInMagic)
                    magic.IsInMagic = false;
                magic.MagicTriggerEnable(false);
            }
        }
    }

    /// <summary>
    /// Fades to black, puts the level back as it started (deaths are kept) and fades back in.
    /// </summary>
    public void GameOverAnim()
    {
        UIManager.Instance.blackCanvas.DOFade(1f, 0.6f).OnComplete(() =>
        {
            ResetLevel();
            UIManager.Instance.blackCanvas.DOFade(0f, 0.6f);
        });
    }

    void ResetLevel()
    {
        foreach (MonoBehaviour mb in FindObjectsOfType<MonoBehaviour>())
        {
            AliveOrDie life = mb as AliveOrDie;
            if (life != null)
                life.State = life.InitialState;
        }
        foreach (KeyValuePair<Transform, Vector3> body in startPos)
        {
            // Bodies destroyed since Start are skipped.
            if (body.Key == null)
                continue;
            body.Key.position = body.Value;
            Rigidbody2D rb = body.Key.GetComponent<Rigidbody2D>();
            if (rb != null)
                rb.velocity = Vector2.zero;
        }
        foreach (PickObject pick in FindObjectsOfType<PickObject>())
        {
            pick.State = pick.saveState;
            pick.ChangeState();
        }
        foreach (AIPatrol patrol in FindObjectsOfType<AIPatrol>())
        {
            patrol.WayPointIndex = patrol.savePointIndex;
            patrol.LookingRight = patrol.saveLookingRight;
            // AIPatrol keeps flipX equal to its facing.
            SpriteRenderer sp = patrol.GetComponent<SpriteRenderer>();
            if (sp != null)
                sp.flipX = patrol.saveLookingRight;
        }
        foreach (BigMagic magic in FindObjectsOfType<BigMagic>())
            magic.IsInMagic = magic.saveIsInMagic;
        foreach (OnOff onOff in FindObjectsOfType<OnOff>())
            onOff.State = onOff.initialState;
        foreach (ElementProperty ele in FindObjectsOfType<ElementProperty>())
            ele.ElementPro = ele.initialPro;
        foreach (MagProperty mag in FindObjectsOfType<MagProperty>())
            mag.MagPro = mag.initialPro;

        KeyNum = 0;
        KeyNumAddEvent?.Invoke();
        GoldNum = 0;
        GoldNumAddEvent?.Invoke();

        foreach (Animator a in anim)
            a.SetBool("Dying", false);
        SetPlayerCon(true);
        SetCamCon(true);
        SetBigPlayerTrans(true);
        SetBigPlayerMagic(true);
        isDying = false;
    }

    /// <summary>
    /// Called by both players' win animations; only the first call counts. 3, 4 and 5 keys give 1,
    /// 2 and 3 stars.
    /// </summary>
    public void SuccessAnim()
    {
        if (isSuccess)
            return;
        isSuccess = true;
        starLevel = KeyNum - 2;
        SetCamCon(false);
        UIManager.Instance.PushUIPanel("AccessUI");
    }
}
