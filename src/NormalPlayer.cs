/*
 * Tracks the life of the small player, which carries no property and has no collision handling.
 * Its death flow adds two calls to the shared steps: ResetBigTransPf at the start, and
 * SetBigPlayerTrans(false) just before the animation or game over. It always plays the "SmallDie"
 * clip. JumpLifeOver runs only while GameManager.isDying is false, and sets that flag itself.
 */
using UnityEngine;
using DG.Tweening;

public class NormalPlayer : MonoBehaviour, AliveOrDie
{
    private LifeState state;
    private LifeState initialState;

    private Animator anim;


    public LifeState State
    {
        get { return state; }
        set
        {
            // Only an Alive to Die or Die to Alive change calls a handler; other writes just store
            // the value.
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

        GameManager.Instance.ResetBigTransPf();
        
        GameManager.Instance.SetCamCon(false);
        GameManager.Instance.SetPlayerCon(false);
        GameManager.Instance.ResetPlayerAnim();
        GameManager.Instance.ResetPlayerRb();
        AudioManager.Instance.PlayAudio("SmallDie");

        // This runs after the die sound, as the last step before the Dying flag.
        GameManager.Instance.SetBigPlayerTrans(false);
        anim.SetBool("Dying", true);
    }

    public void JumpLifeOver()
    {
        if (!GameManager.Instance.isDying)
        {
            GameManager.Instance.isDying = true;
            AchieveManager.Instance.AddDiedTimes();//成就：死了那么多次？
            AchieveManager.Instance.Die3Times(name);

            GameManager.Instance.ResetBigTransPf();

            GameManager.Instance.SetCamCon(false);
            GameManager.Instance.SetPlayerCon(false);
            GameManager.Instance.ResetPlayerAnim();
            GameManager.Instance.ResetPlayerRb();
        AudioManager.Instance.PlayAudio("SmallDie");
            GameManager.Instance.SetBigPlayerTrans(false);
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
        // OnLifeOver uses anim, which is only assigned here.
        anim = GetComponent<Animator>();
    }

}
