/*
 * Drives one level card on the level-select screen. On each enable it looks for a save file named
 * after its Level value and shows the locked or unlocked art. It then pops the card to full scale.
 * Once that tween ends, it reads the saved star count, lights that many stars, and writes to the
 * parent ChooseUI and LevelManager whether play can start and which scene is next. OnDisable
 * undoes all of this.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class LevelProperty : MonoBehaviour
{
    bool isLocked;
    public GameObject lockedHem;
    public GameObject lockedNum;
    public GameObject unlocked;
    public CanvasGroup accessCG;
    public Image[] starImg;
    public Sprite darkStar;
    public Sprite lightStar;
    public Level level;
    [Range(0, 3)]
    public int starLevel;
    ChooseUI chooseUI;

    public bool IsLocked
    {
        get
        {
            return isLocked;
        }
        set
        {
            lockedHem.SetActive(value);
            lockedNum.SetActive(value);
            unlocked.SetActive(!value);
            isLocked = value;
        }
    }

    private void Awake()
    {
        chooseUI = GetComponentInParent<ChooseUI>();
    }

    private void OnEnable()
    {
        // A level counts as unlocked only when its save file exists; the lock art changes at once,
        // before the scale tween starts.
        IsLocked = !IOXml.FileExist(level.ToString());
        transform.DOScale(1, .5f).OnComplete(() =>
        {
            if (!isLocked)
            {
                LevelData data = IOXml.LoadData(level.ToString(), typeof(LevelData), false) as LevelData;
                starLevel = data.starLevel;
                chooseUI.CanStart = true;
                LevelManager.Instance.nextScene = level;
                accessCG.DOFade(1, .5f);
            }
            else
            {
                starLevel = 0;
                chooseUI.CanStart = false;
            }
            // starLevel must not exceed starImg.Length; stars past it stay dark from OnDisable.
            for (int i = 0; i < starLevel; i++)
            {
                starImg[i].sprite = lightStar;
            }
        });
    }

    private void OnDisable()
    {
        // Reset everything OnEnable assumes: zero scale so the next pop-in tween starts from
        // nothing, dark stars, and a hidden access overlay.
        // A scale-in still running would otherwise complete on the hidden card.
        transform.DOKill();
        chooseUI.CanStart = false;
        transform.localScale = Vector3.zero;
        for (int i = 0; i < starImg.Length; i++)
        {
            starImg[i].sprite = darkStar;
        }
        accessCG.alpha = 0;
    }
}
