/*
 * Fades a UI Text's color alpha frame by frame, the same way Fade does for renderers. TFadeIn or
 * TFadeOut sets the starting alpha and the step, and Update applies the step until the fade is
 * done. ifFade and isFadeIn are public, so other code can stop a fade by clearing ifFade. A
 * fade-in removes only the component at full opacity; a fade-out destroys the GameObject at zero
 * alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class TFade : MonoBehaviour
{
    private float fadeTime = 100;
    public bool ifFade = false;
    public bool isFadeIn = true;
    private Text text;
    private Color col;

    private void Awake()
    {
        text = GetComponent<Text>();
        col = text.color;
    }
    private void Update()
    {
        if (text != null && ifFade)
        {
            if (isFadeIn)
            {
                col.a = Mathf.Min(col.a + 1 / fadeTime, 1);
                text.color = col;
                if (col.a >= 1)
                {
                    ifFade = false;
                    Destroy(this);
                }
            }
            else
            {
                text.color = col;
                col.a -= 1 / fadeTime;
                if (col.a <= 0)
                {
                    ifFade = false;
                    Destroy(this.gameObject);
                    Destroy(this);
                }
            }
        }
    }

    public void TFadeIn(float delayTime = 0.2f)
    {
        col.a = 0;
        text.color = col;
        // For example, delayTime 0.5 gives fadeTime 30, which is a 1/30 alpha step per frame over
        // 30 frames.
        fadeTime = delayTime * 60;
        ifFade = true;
        isFadeIn = true;
    }

    public void TFadeOut(float delayTime = 0.2f)
    {
        fadeTime = delayTime * 60;
        ifFade = true;
        isFadeIn = false;
        col.a = 1;
        text.color = col;
    }
    public static void TFadeIn(GameObject g, float delayTime = 0.2f)
    {
        // The object is activated first because Update runs only on active objects, which lets a
        // hidden text fade into view.
        g.SetActive(true);
        g.AddComponent<TFade>();
        g.GetComponent<TFade>().TFadeIn(delayTime);
    }

    public static void TFadeOut(GameObject g, float delayTime = 0.2f)
    {
        g.AddComponent<TFade>();
        g.GetComponent<TFade>().TFadeOut(delayTime);
    }
}
