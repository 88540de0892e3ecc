/*
 * Achievement screen. It reads the star, death and crash totals from AchieveManager once, when the
 * object wakes. On each entry it brightens the icons of earned achievements and shows progress
 * toward fixed goals on paired sliders and text labels. Back pops the panel, and exiting fades it
 * out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AchieveUI : UIBase
{
    public Image[] symbol;

    public Slider starSd;
    public Slider die20Sd;
    public Slider die50Sd;
    public Slider die100Sd;
    public Slider crashSd;

    public Text starTxt;
    public Text die20Txt;
    public Text die50Txt;
    public Text die100Txt;
    public Text crashTxt;

    /// <summary>
    /// These are read in Awake rather than DoOnEntering, so later entries do not refresh them.
    /// </summary>
    int starNum;
    int diedTimes;
    int crashTimes;

    protected override void Awake()
    {
        base.Awake();
        starNum = AchieveManager.Instance.CalStarNum();
        diedTimes = AchieveManager.Instance.GetDiedTimes();
        crashTimes = AchieveManager.Instance.GetCrashTimes();
    }

    public override void DoOnEntering()
    {
        base.DoOnEntering();

        // Icon i is tied to the AchieveType whose value is i, so symbol must follow the enum's
        // order.
        for (int i = 0; i < symbol.Length; i++)
        {
            if (AchieveManager.Instance.GetAchievementState((AchieveType)i))
            {
                symbol[i].color = new Color(255f, 255, 255, 255);
            }
        }

        SliderValueChange(starSd, 27, starNum);
        // All three death bars read the same total against different goals.
        SliderValueChange(die20Sd, 20, diedTimes);
        SliderValueChange(die50Sd, 50, diedTimes);
        SliderValueChange(die100Sd, 100, diedTimes);
        SliderValueChange(crashSd, 10, crashTimes);

        TextValueChange(starTxt, 27, starNum);
        TextValueChange(die20Txt, 20, diedTimes);
        TextValueChange(die50Txt, 50, diedTimes);
        TextValueChange(die100Txt, 100, diedTimes);
        TextValueChange(crashTxt, 10, crashTimes);

        canvasGroup.DOFade(1f, 0.5f);
    }

    public override void DoOnPausing()
    {
        base.DoOnPausing();
    }

    public override void DoOnResuming()
    {
        base.DoOnResuming();
    }

    public override void DoOnExiting()
    {
        base.DoOnExiting();
        canvasGroup.DOFade(0f, 0.5f);
    }

    public void OnBackBtnClick()
    {
        UIManager.Instance.PopUIPanel();
    }

    /// <summary>
    /// Fill is progress over goal as a fraction from 0 to 1, capped at 1; 13 deaths against 20
    /// gives 0.65. The 1f factor forces float division, which integer division would truncate to 0.
    /// </summary>
    void SliderValueChange(Slider sd, int maxValue, int recentValue)
    {
        if(recentValue >= maxValue)
        {
            sd.value = 1;
        }
        else
        {
            sd.value = 1f * recentValue / maxValue;
        }
    }

    /// <summary>
    /// Shows current over goal, clamping the current figure to the goal: 25 crashes against 10
    /// shows "10 / 10".
    /// </summary>
    void TextValueChange(Text txt, int maxValue, int recentValue)
    {
        string maxText = maxValue.ToString();
        if (recentValue >= maxValue)
        {
            txt.text = maxText + " / " + maxText;
        }
        else
        {
           txt.text = recentValue.ToString() + " / " + maxText;
        }
    }
} 
