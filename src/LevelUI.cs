/*
 * Keeps the in-level HUD in step with GameManager. It subscribes to the key, gold and key-tip
 * events in Start and unsubscribes in OnDestroy, redrawing the counters or showing a timed tip
 * when they fire.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : MonoBehaviour
{
    public Text keyNumText;
    public Text goldNumText;
    public CanvasGroup tipCanvas;

    private void Start()
    {
        GameManager.Instance.KeyNumAddEvent += OnKeyNumChange;
        GameManager.Instance.GoldNumAddEvent += OnGoldNumChange;
        GameManager.Instance.KeyTipEvent += KeyCollectTip;
    }

    private void OnDestroy()
    {
        GameManager.Instance.KeyNumAddEvent -= OnKeyNumChange;
        GameManager.Instance.GoldNumAddEvent -= OnGoldNumChange;
        GameManager.Instance.KeyTipEvent -= KeyCollectTip;
    }

    void OnKeyNumChange()
    {
        keyNumText.text = GameManager.Instance.KeyNum.ToString() + " / 5";
    }

    void OnGoldNumChange()
    {
        goldNumText.text = GameManager.Instance.GoldNum.ToString() + " / " + GameManager.Instance.totalGoldNum.ToString();
    }

    void KeyCollectTip()
    {
        StartCoroutine(KeyTipFade());
    }
    
    IEnumerator KeyTipFade()
    {
        tipCanvas.DOFade(1, .8f);
        // WaitForSeconds counts scaled time, so the tip stays up longer while the game is paused.
        yield return new WaitForSeconds(3.8f);
        tipCanvas.DOFade(0, .8f);
    }

    public void OnPauseBtnClick()
    {
        // Freezes scaled time; PauseUI runs its tweens unscaled so they still play.
        Time.timeScale = 0;
        UIManager.Instance.PushUIPanel("PauseUI");
    }
}
