/*
 * Base for stacked UI panels. Awake caches the Canvas and CanvasGroup on the same object. The four
 * lifecycle hooks switch input through the CanvasGroup: on for entering and resuming, off for
 * pausing and exiting. Subclasses override the hooks, call the base first and add their own fades.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    protected Canvas canvas;
    protected CanvasGroup canvasGroup;
      
    /// <summary>
    /// Subclasses that override Awake must call base.Awake, or canvas and canvasGroup stay null.
    /// </summary>
    protected virtual void Awake()
    {
        canvas = GetComponent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public virtual void DoOnEntering()
    {
        // Points the canvas at the main camera on every entry; AccessUI later swaps in its own
        // camera.
        canvas.worldCamera = Camera.main;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    public virtual void DoOnPausing()
    {
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    public virtual void DoOnResuming()
    {
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    public virtual void DoOnExiting()
    {
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Plays the highlight sound and writes a log line on each call.
    /// </summary>
    public void BtnHighlight()
    {
        AudioManager.Instance.PlayAudio("Btn_highlight");
        Debug.Log("highlight");
    }  
}
