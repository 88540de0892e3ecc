/*
 * Tracks the life of a player that carries an element property. Moving State from Alive to Die
 * runs OnLifeOver: it counts the death for achievements, turns off camera and player control,
 * resets the players, plays dieAud and sets the Dying animator flag. JumpLifeOver does the same
 * steps but ends by calling game over directly. LifeOverAnimEnd and SuccessAnimEnd hand off to
 * GameManager. Touching a player, or a dead enemy, takes on that body's element through
 * SetMyElementPro.
 */
using UnityEngine;


public class EPlayerPro : ElementProperty, AliveOrDie
{
    public string dieAud;

    private LifeState state;
    private LifeState initialState;
    
    private Animator anim;
    
    public LifeState State
    {
        get { return state; }
        set
        {
            // Only a real change of state runs a handler, so setting Die twice runs OnLifeOver
            // once.
            if(state == LifeState.Alive && value == LifeState.Die)
            {
                OnLifeOver();
            }
            else if(state == LifeState.Die && value == LifeState.Alive)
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
        GameManager.Instance.SetCamCon(false);
        GameManager.Instance.SetPlayerCon(false);
        GameManager.Instance.ResetPlayerAnim();
        GameManager.Instance.ResetPlayerRb();
        AudioManager.Instance.PlayAudio(dieAud);
        anim.SetBool("Dying", true);
    }

    public void JumpLifeOver()
    {
        // isDying is shared through GameManager, so only the first JumpLifeOver call runs.
        // OnLifeOver neither checks nor sets this flag.
        if (!GameManager.Instance.isDying)
        {
            GameManager.Instance.isDying = true;
            AchieveManager.Instance.AddDiedTimes();//成就：死了那么多次？
            AchieveManager.Instance.Die3Times(name);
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
        ElementPro = initialPro;
        // anim is only assigned here, and OnLifeOver uses it.
        anim = GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            SetMyElementPro(other.gameObject.GetComponent<ElementProperty>());
        }
        else if(other.gameObject.tag == "Enemy" && other.gameObject.GetComponent<AliveOrDie>().State == LifeState.Die)
        {
            SetMyElementPro(other.gameObject.GetComponent<ElementProperty>());
        }
    }
}
