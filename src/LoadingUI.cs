/*
 * A full-screen loading panel that turns on the camera's OldFilmEffect, fades itself in over 0.8
 * seconds and only then asks LevelManager to load nextScene, which callers set before pushing it.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : UIBase
{
    public override void DoOnEntering()
    {
        base.DoOnEntering();
        canvas.sortingLayerName = "UI";
        Camera.main.GetComponent<OldFilmEffect>().enabled = true;
        canvasGroup.DOFade(1, .8f).OnComplete(() =>
        {
            LevelManager.Instance.LoadNextScene();
        });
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
    }
}
