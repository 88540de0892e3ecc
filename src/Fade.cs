/*
 * Fades a renderer's material alpha frame by frame. FadeIn or FadeOut sets the starting alpha and
 * the step size, then Update moves the alpha each frame until it reaches the end. The static
 * helpers attach a new component to a GameObject and start it. When a fade-in finishes, only the
 * component is removed; when a fade-out finishes, the whole GameObject is destroyed.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
    private float fadeTime = 100;
    private bool ifFade = false;
    private bool isFadeIn = true;
    private Renderer rend;
    private Color col;

    private void Awake()
    {
        rend = GetComponent<Renderer>();
        col = rend.material.color;
    }

    private void Update()
    {
        if (rend != null && ifFade)
        {
            if (isFadeIn)
            {
                // Clamping at 1 makes the last step land exactly on full opacity, so the check
                // below ends the fade.
                col.a = Mathf.Min(col.a + 1 / fadeTime, 1);
                rend.material.color = col;
                if (col.a >= 1)
                {
                    ifFade = false;
                    Destroy(this);
                }
            }
            else
            {
                rend.material.color = col;
                col.a -= 1 / fadeTime;
                if (col.a <= 0)
                {
                    ifFade = false;
                    // At zero alpha the object is invisible, so it is removed from the scene
                    // instead of left hidden.
                    Destroy(this.gameObject);
                    Destroy(this);
                }
            }
        }
    }

    public void FadeIn(float delayTime=0.2f)
    {
        gameObject.SetActive(true);
        col.a = 0;
        rend.material.color = col;
        // fadeTime is a frame count. The default 0.2 gives 12, so the alpha moves by 1/12 on each
        // Update and the fade lasts 12 frames.
        fadeTime = delayTime * 60;
        ifFade = true;
        isFadeIn = true;
    }

    public void FadeOut(float delayTime=0.2f)
    {
        fadeTime = delayTime * 60;
        ifFade = true;
        isFadeIn = false;
        col.a = 1;
        rend.material.color = col;
    }
    public static void FadeIn(GameObject g, float delayTime = 0.2f)
    {
        g.AddComponent<Fade>();
        g.GetComponent<Fade>().FadeIn(delayTime);
    }

    public static void FadeOut(GameObject g, float delayTime = 0.2f)
    {
        g.AddComponent<Fade>();
        g.GetComponent<Fade>().FadeOut(delayTime);
    }
}
