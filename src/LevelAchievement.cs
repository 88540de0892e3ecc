/*
 * Achievement popup. It subscribes to AchieveManager's achievement event in Start and unsubscribes
 * in OnDestroy. On each event it fills the icon and two text lines from tables indexed by the
 * achievement's enum value, choosing Chinese or English through LanguageManager. It then fades
 * itself in, holds, and fades out.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelAchievement : MonoBehaviour
{
    public Image img;
    public Text mainText;
    public Text subText;
    public Sprite[] symbol;

    CanvasGroup canvasGroup;

    /// <summary>
    /// mainT, subT, mainTEn and subTEn are parallel arrays: entry i in each belongs to the
    /// AchieveType with value i, as does symbol[i]. Adding an achievement means adding to all five
    /// at the same position.
    /// </summary>
    string[] mainT = new string[] 
    {
        "不是我说，在座的各位都是辣鸡",
        "其实我操作很厉害，只是现在还不明显",
        "逃离城市",
        "抵达森林",
        "一般人我不告诉，全三星有彩蛋",
        "其实这游戏不难",
        "这游戏真的真的不难",
        "这游戏有毒",
        "我感受到了这个世界深深的恶意",
        "那个，请告诉我策划的家庭住址",
        "哼！都怪大白太菜了",
        "小黑，我会用生命守护你",
        "失败？我的字典里没有这个词",
        "我的操作基本上滴水不漏，我是说基本上",
        "CraaaaaaashBall！！！",
        "撞的时候，大白和小黑谁比较疼？这是一个问题",
        "我们爱你！比心！！"
    };

    /// <summary>
    /// These tables hold each achievement's condition, shown on the smaller subText line.
    /// </summary>
    string[] subT = new string[]
    {
        "所有关卡达成3星",
        "所有关卡达成2星及以上",
        "通关第一章",
        "通关第二章",
        "通关第三章",
        "累计失败20次",
        "累计失败50次",
        "累计失败100次",
        "单关累计失败50次",
        "单关累计失败100次",
        "小黑连续死亡3次",
        "大白连续死亡3次",
        "第一次一命通过任一关卡",
        "第一次三命以下通过任一关卡",
        "第一次碰撞",
        "累计碰撞10次",
        "点开制作人名单"
    };

    string[] mainTEn = new string[]
    {
        "I am not saying that all of you here are noobs",
        "In fact,I'm a fabulous gamer,but it's not obvious now",
        "Escape the city",
        "Reach the forest",
        "It's just between you and me that all levels 3 stars has a bonus",
        "In fact,this game is not difficult",
        "This game is really not hard at all",
        "This game is toxic",
        "I've felt the world's deep malice",
        "Enn...Please tell me the designer's address",
        "Humph! It's all Bor's fault",
        "Clasie,I would devote my life to be your guardian angel",
        "Failure? There is no such word in my dictionary",
        "I hardly put a foot wrong in playing",
        "CraaaaaaashBall！！！",
        "Who will be more painful when crashing? Clasie or Bor?",
        "We love you！Finger Heart！！"
    };

    string[] subTEn = new string[]
    {
        "All levels reach 3 stars",
        "All levels reach more than 2 stars",
        "Pass chapter 1",
        "Pass chapter 2",
        "Pass chapter 3",
        "Failed 20 times in total",
        "Failed 50 times in total",
        "Failed 100 times in total",
        "Failed 50 times in single level",
        "Failed 100 times in single level",
        "Clasie had died 3 times in a row",
        "Bor had died 3 times in a row",
        "Pass one level with single life",
        "Pass one level with less than 3 lives",
        "Crash for the first time",
        "Crash 10 times totally",
        "discover the producer list"
    };

    private void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        AchieveManager.Instance.GetAchievementEvent += OnAchievementGet;
    }

    private void OnDestroy()
    {
        AchieveManager.Instance.GetAchievementEvent -= OnAchievementGet;
    }

    private void OnAchievementGet(AchieveType achieveType)
    {
        int num = (int)achieveType;
        img.sprite = symbol[num];
        // Any language other than Chinese falls back to the English tables.
        if (LanguageManager.Instance.language == Language.Chinese)
        {
            mainText.text = mainT[num];
            subText.text = subT[num];
        }
        else
        {
            mainText.text = mainTEn[num];
            subText.text = subTEn[num];
        }

        // A newer notice restarts the timing, so an earlier one can't fade it out early.
        StopAllCoroutines();
        StartCoroutine(AchievementFade());
    }

    /// <summary>
    /// The 0.8 s fade-in falls within the 3.8 s wait, so the notice is fully shown for about 3 s
    /// before its 0.8 s fade-out.
    /// </summary>
    IEnumerator AchievementFade()
    {
        canvasGroup.DOFade(1f, 0.8f);
        yield return new WaitForSeconds(3.8f);
        canvasGroup.DOFade(0f, 0.8f);
    }
}
