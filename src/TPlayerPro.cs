/*
 * Player life state plus the ability to turn into level objects. State moves Alive to Die only in
 * normal form, running death bookkeeping, and becoming Alive calls OnRevive. PlayerTransition
 * hides the player's body, turns its collider into a trigger, multiplies mass and jump force by
 * ten and activates a child copy of a portal switch, switch, trigger or ground piece linked to the
 * source's portals, partners and doors. After transTime seconds, BackToPlayer unlinks that copy
 * and scales the values back. TransToMovingPf instead destroys the rigidbody and lets a child
 * AIPatrol carry the player along copied waypoints until MovingPfToPlayer rebuilds the body.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TPlayerPro : MonoBehaviour, AliveOrDie {

    LifeState state;
    public LifeState State
    {
        get { return state; }
        set
        {
            // Death is refused while transformed, and setting Alive while already alive does
            // nothing, so no callback fires twice.
            if (state == LifeState.Alive)
            {
                if (value == LifeState.Die && transState == TransitionState.normal)
                {
                    OnLifeOver();
                    state = value;
                }
            }
            else if (value == LifeState.Alive)
            {
                OnRevive();
                state = value;
            }
        }
    }
    LifeState initialState;
    public LifeState InitialState
    {
        get { return initialState; }
        set { initialState = value; }
    }

    TransitionState transState;
    public TransitionState TransState
    {
        get { return transState; }
        set { transState = value; }
    }

    public bool canTrans { get; set; }
    public bool readyToMove { get; set; }
    public int myPointIndex { get; set; }
    public TransitionState initialTrans { get; set; }

    TransType myType;

    public void OnLifeOver()
    {
        AchieveManager.Instance.AddDiedTimes();
        AchieveManager.Instance.Die3Times(gameObject.name);
        GameManager.Instance.ResetBigTransPf();
        GameManager.Instance.SetCamCon(false);
        GameManager.Instance.SetPlayerCon(false);
        GameManager.Instance.ResetPlayerAnim();
        GameManager.Instance.ResetPlayerRb();
        AudioManager.Instance.PlayAudio("BigDie");
        canTrans = false;
        anim.SetBool("Dying", true);
    }
    /// <summary>
    /// GameManager.isDying lets only the first caller run; unlike OnLifeOver, this path skips the
    /// "Dying" animation and starts GameOverAnim at once.
    /// </summary>
    public void JumpLifeOver()
    {
        if (!GameManager.Instance.isDying)
        {
            GameManager.Instance.isDying = true;
            AchieveManager.Instance.AddDiedTimes();
            AchieveManager.Instance.Die3Times(gameObject.name);
            GameManager.Instance.ResetBigTransPf();
            GameManager.Instance.SetCamCon(false);
            GameManager.Instance.SetPlayerCon(false);
            GameManager.Instance.ResetPlayerAnim();
            GameManager.Instance.ResetPlayerRb();
            AudioManager.Instance.PlayAudio("BigDie");
            canTrans = false;
            GameManager.Instance.GameOverAnim();
        }

    }

    public void OnRevive()
    {

    }

    /// <summary>
    /// Completes the OnLifeOver path: the death is counted in GameManager before the game-over
    /// animation starts.
    /// </summary>
    public void LifeOverAnimEnd()
    {
        GameManager.Instance.AddDiedTimes();
        GameManager.Instance.GameOverAnim();
    }

    public void SuccessAnimEnd()
    {
        GameManager.Instance.SuccessAnim();
    }


    public GameObject texture;
    public GameObject colTrigger;
    public Transform groundDetact;
    public GameObject portalSwGo;
    public GameObject swGo;
    public GameObject triggerGo;
    public GameObject groundGo;

    public GameObject movingPfGo;

    PortalSwitch portalSw;
    Switch sw;
    Trigger trigger;

    AIPatrol aiPatrol;
    Animator anim;
    CircleCollider2D col;
    Rigidbody2D rb;
    PlayerController playerCon;

	void Start ()
    {
        InitialState = LifeState.Alive;
        State = LifeState.Alive;
        initialTrans = TransitionState.normal;
        TransState = TransitionState.normal;
        readyToMove = false;
        canTrans = true;

        myPointIndex = 0;

        portalSw = portalSwGo.GetComponentInChildren<PortalSwitch>();
        sw = swGo.GetComponentInChildren<Switch>();
        trigger = triggerGo.GetComponentInChildren<Trigger>();

        aiPatrol = movingPfGo.GetComponent<AIPatrol>();
        anim = GetComponent<Animator>();
        col = GetComponent<CircleCollider2D>();
        rb = GetComponent<Rigidbody2D>();
        playerCon = GetComponent<PlayerController>();

	}

    public float transTime = 10.0f;

    /// <summary>
    /// One clip is picked at random for each transformation, so the array needs at least one entry.
    /// </summary>
    public string[] transAud;

    public void PlayerTransition(GameObject trans)
    {
        AudioManager.Instance.PlayAudio(transAud[Random.Range(0, transAud.Length)]);
        readyToMove = false;
        transState = TransitionState.trans;

        TransType type;
        if (trans == null)
            type = TransType.ground;
        else
            type = trans.GetComponent<TransformerType>().transType;
        myType = type;

        ShiftSelfPro(false);

        // Both values are multiplied by 0.1 in BackToPlayer; for example, mass 2 becomes 20 and
        // then 2 again.
        rb.mass *= 10;
        playerCon.jumpForce *= 10;
        
        // The whole scale is reset to one, and lookingRight is toggled so PlayerController's
        // facing matches the unmirrored scale.
        if (transform.localScale.x == -1)
        {
            transform.localScale = Vector3.one;
            playerCon.lookingRight = !playerCon.lookingRight;
        }

        switch (type)
        {
            case TransType.portalSw:
                TransToPortalSw(trans);
                break;
            case TransType.sw:
                TransToSw(trans);
                break;
            case TransType.trigger:
                TransToTrigger(trans);
                break;
            case TransType.ground:
                groundGo.SetActive(true);
                break;
            default:
                break;
        }

        // Reverts after transTime seconds, 10 by default.
        StartCoroutine(DelayTransBack(transTime));

    }

    IEnumerator DelayTransBack(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        BackToPlayer();
    }




    public void BackToPlayer()
    {
        // 变身音效
        AudioManager.Instance.PlayAudio("Transback");

        transState = TransitionState.normal;

        // myType, stored by PlayerTransition, selects which undo step runs.
        switch(myType)
        {
            case TransType.portalSw:
                PortalSwToPlayer();
                break;
            case TransType.sw:
                SwToPlayer();
                break;
            case TransType.trigger:
                TriggerToPlayer();
                break;
            case TransType.ground:
                groundGo.SetActive(false);
                break;
            default:
                break;
        }

        ShiftSelfPro(true);

        rb.mass *= 0.1f;
        playerCon.jumpForce *= 0.1f;
    }

    /// <summary>
    /// true is player form: animator on, solid collider, visible texture and trigger child; false
    /// is the reverse.
    /// </summary>
    void ShiftSelfPro(bool tf)
    {
        anim.enabled = tf;
        col.isTrigger = !tf;
        texture.SetActive(tf);
        colTrigger.SetActive(tf);
    }

    void TransToPortalSw(GameObject trans)
    {
        // The player's portal switch takes over the source's portals and copies both of its
        // states; PortalSwToPlayer clears that list again.
        PortalSwitch transPortalSw = trans.GetComponentInChildren<PortalSwitch>();
        for (int i = 0; i < transPortalSw.portal.Count; i++)
        {
            portalSw.portal.Add(transPortalSw.portal[i]);
        }
        portalSwGo.SetActive(true);
        portalSw.EnableAllPortal();
        portalSw.LastState = transPortalSw.LastState;
        portalSw.State = transPortalSw.State;
    }
    void PortalSwToPlayer()
    {
        portalSw.portal.Clear();
        portalSwGo.SetActive(false);
    }

    /// <summary>
    /// Links the player's switch into the source's group in both directions: each partner and the
    /// source get the player's switch added to their otherOnOff, and it takes the source's doors
    /// and current state.
    /// </summary>
    void TransToSw(GameObject trans)
    {
        Switch transSw = trans.GetComponentInChildren<Switch>();
        sw.initialState = transSw.State;
        for (int i = 0; i < transSw.otherOnOff.Count; i++)
        {
            sw.otherOnOff.Add(transSw.otherOnOff[i]);
            transSw.otherOnOff[i].otherOnOff.Add(sw);
        }
        sw.otherOnOff.Add(transSw);
        transSw.otherOnOff.Add(sw);
        for (int i = 0; i < transSw.myControlDoor.Count; i++)
        {
            sw.myControlDoor.Add(transSw.myControlDoor[i]);
        }
        swGo.SetActive(true);

        // Raises the ground probe while in switch form; SwToPlayer subtracts the same offset.
        groundDetact.localPosition += new Vector3(0.0f, 0.75797f, 0.0f);
    }

    void SwToPlayer()
    {
        // Removes the first reference to sw from each partner's list before clearing sw's own
        // lists.
        for (int i = 0; i < sw.otherOnOff.Count; i++)
        {
            for (int j = 0; j < sw.otherOnOff[i].otherOnOff.Count; j++)
            {
                if (sw.otherOnOff[i].otherOnOff[j] == sw)
                {
                    sw.otherOnOff[i].otherOnOff.RemoveAt(j);
                    break;
                }
            }
        }
        sw.otherOnOff.Clear();
        sw.myControlDoor.Clear();
        swGo.SetActive(false);

        groundDetact.localPosition -= new Vector3(0.0f, 0.75797f, 0.0f);
    }

    /// <summary>
    /// Same linking as TransToSw, but for the trigger, with its own probe offset that
    /// TriggerToPlayer removes.
    /// </summary>
    void TransToTrigger(GameObject trans)
    {
        Trigger transTri = trans.GetComponentInChildren<Trigger>();
        trigger.initialState = transTri.State;
        for (int i = 0; i < transTri.otherOnOff.Count; i++)
        {
            trigger.otherOnOff.Add(transTri.otherOnOff[i]);
            transTri.otherOnOff[i].otherOnOff.Add(trigger);
        }
        trigger.otherOnOff.Add(transTri);
        transTri.otherOnOff.Add(trigger);
        for (int i = 0; i < transTri.myControlDoor.Count; i++)
        {
            trigger.myControlDoor.Add(transTri.myControlDoor[i]);
        }
        triggerGo.SetActive(true);
        groundDetact.localPosition += new Vector3(0.0f, 0.53118f, 0.0f);
    }

    void TriggerToPlayer()
    {
        for (int i = 0; i < trigger.otherOnOff.Count; i++)
        {
            // A trigger that is on when reverting forces each partner Off before unlinking from
            // it.
            if (trigger.isOn)
            {
                trigger.otherOnOff[i].State = Status.Off;
            }
            for (int j = 0; j < trigger.otherOnOff[i].otherOnOff.Count; j++)
            {
                if (trigger.otherOnOff[i].otherOnOff[j] == trigger)
                {
                    trigger.otherOnOff[i].otherOnOff.RemoveAt(j);
                    break;
                }
            }
        }
        trigger.otherOnOff.Clear();
        trigger.myControlDoor.Clear();
        triggerGo.SetActive(false);

        groundDetact.localPosition -= new Vector3(0.0f, 0.53118f, 0.0f);
    }

    /// <summary>
    /// The moving-platform form has no rigidbody and no controller; the child AIPatrol copies the
    /// source's waypoints, speed and delay. Setting WayPointIndex starts it at myPointIndex and
    /// cancels any wait still pending there.
    /// </summary>
    public void TransToMovingPf(AIPatrol transAI)
    {
        transState = TransitionState.trans;
        ShiftSelfPro(false);

        Destroy(rb);
        playerCon.enabled = false;

        for (int i = 0; i < transAI.patrolPos.Count; i++)
        {
            aiPatrol.patrolPos.Add(transAI.patrolPos[i]);
        }
        aiPatrol.speed = transAI.speed;
        aiPatrol.delayTime = transAI.delayTime;
        aiPatrol.WayPointIndex = myPointIndex;

        // Unparenting both keeps the child platform from being carried along each time the player
        // is snapped to it.
        transform.parent = null;
        movingPfGo.transform.parent = null;
        movingPfGo.SetActive(true);
        StartCoroutine(PlayerFollowPf());
    }

    /// <summary>
    /// Copies the platform's position to the player once per frame, starting after the first yield.
    /// </summary>
    IEnumerator PlayerFollowPf()
    {
        while (true)
        {
            yield return null;
            transform.position = movingPfGo.transform.position;
        }
    }

    public void MovingPfToPlayer()
    {
        // The platform is parented again first, so its local position can be reset below.
        movingPfGo.transform.parent = transform;

        transState = TransitionState.normal;
        readyToMove = false;

        // The rebuilt body gets a fixed mass of 2, frozen rotation, gravity 6.1 and an upward push
        // of 2100, and PlayerController receives the new reference through rb2d.
        gameObject.AddComponent<Rigidbody2D>();
        rb = GetComponent<Rigidbody2D>();
        playerCon.rb2d = rb;
        rb.mass = 2.0f;
        rb.freezeRotation = true;
        rb.gravityScale = 6.1f;
        rb.AddForce(new Vector2(0.0f, 2100.0f));
        // Clears the waypoints so the next TransToMovingPf does not append to old ones.
        aiPatrol.patrolPos.Clear();

        ShiftSelfPro(true);

        transform.position = movingPfGo.transform.position;
        movingPfGo.transform.localPosition = Vector3.zero;
        movingPfGo.SetActive(false);
        playerCon.isGrounded = true;
        playerCon.enabled = true;
    }
}
