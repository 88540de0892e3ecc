/*
 * Tracks the life of a player that carries a magnet property. It mirrors the element player's
 * death flow, but also switches off the big player's magic before control is taken away.
 * OnLifeOver ends in the Dying animator flag, while JumpLifeOver, guarded by the shared
 * GameManager.isDying flag, calls game over at once. Touching a player or a ball takes on that
 * body's property through SetMyMagPro.
 */
using UnityEngine;


public class MPlayerPro : MagProperty, AliveOrDie
{
    public string dieAud;

    private LifeState state;
    private LifeState initialState;
    
    private Animator anim;

    public LifeState State
    {
        get { return state; }
        set {
            // Handlers run only when the state actually changes, so repeated Die writes do not
            // count a second death.
            if (state == LifeState.Alive && value == LifeState.Die)
            {
                OnLifeOver();
            }
            else if (state == LifeState.Die && value == LifeState.Alive)
            {
                OnRevive();
            }
            state = value;
        }
    }

    public LifeState InitialState
    {
        get { return initialState; }
        set { initialState = value; }
    }

    public void OnLifeOver()
    {
        AchieveManager.Instance.AddDiedTimes();//成就：死了那么多次？
        AchieveManager.Instance.Die3Times(name);

        // Magic is turned off first, so BigMagic's own disappear handling runs before player
        // control is disabled.
        GameManager.Instance.SetBigPlayerMagic(false);

        GameManager.Instance.SetCamCon(false);
        GameManager.Instance.SetPlayerCon(false);
        GameManager.Instance.ResetPlayerAnim();
        GameManager.Instance.ResetPlayerRb();
        AudioManager.Instance.PlayAudio(dieAud);
        anim.SetBool("Dying", true);
    }

    public void JumpLifeOver()
    {
        // Only the first caller while GameManager.isDying is false runs the death steps; later
        // calls do nothing.
        if (!GameManager.Instance.isDying)
        {
            GameManager.Instance.isDying = true;
            AchieveManager.Instance.AddDiedTimes();//成就：死了那么多次？
            AchieveManager.Instance.Die3Times(name);

            GameManager.Instance.SetBigPlayerMagic(false);

            GameManager.Instance.SetCamCon(false);
            GameManager.Instance.SetPlayerCon(false);
            GameManager.Instance.ResetPlayerAnim();
            GameManager.Instance.ResetPlayerRb();
            AudioManager.Instance.PlayAudio(dieAud);
            GameManager.Instance.GameOverAnim();
        }
    }

    public void OnRevive()
    {

    }

    public void LifeOverAnimEnd()
    {
        GameManager.Instance.AddDiedTimes();
        GameManager.Instance.GameOverAnim();
    }

    public void SuccessAnimEnd()
    {
        GameManager.Instance.SuccessAnim();
    }

    void Start()
    {
        InitialState = LifeState.Alive;
        State = LifeState.Alive;
        MagPro = initialPro;
        // anim is assigned after State, and OnLifeOver needs it.
        anim = GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Ball")
        {
            SetMyMagPro(other.gameObject.GetComponent<MagProperty>());
        }
    }
}
