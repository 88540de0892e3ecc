/*
 * Holds an object's current element and keeps its fire and water particles and sounds matched to
 * it. Setting fire or water stops the other effect, plays the matching one and plays a sound; any
 * other value stops the effect of the element being left. SetMyElementPro decides what happens
 * when two holders meet.
 */
using UnityEngine;

public class ElementProperty : MonoBehaviour {

    protected Element elementPro;

    public Element initialPro;

    public ParticleSystem firePar;
    public ParticleSystem waterPar;

    public Element ElementPro
    {
        get { return elementPro; }

        set
        {
            // When the matching particle system is unassigned, the effect and sound are skipped
            // but the element is still stored.
            if (value == Element.fire)
            {
                if (firePar != null)
                {
                    if (waterPar.isPlaying)
                    {
                        waterPar.Stop();
                    }
                    firePar.Play();
                    AudioManager.Instance.PlayAudio("Fallout");
                }
            }
            else if (value == Element.water)
            {
                if (waterPar != null)
                {
                    if (firePar.isPlaying)
                    {
                        firePar.Stop();
                    }
                    waterPar.Play();
                    AudioManager.Instance.PlayAudio("water");
                }
            }
            else
            {
                if (elementPro == Element.fire)
                {
                    firePar.Stop();
                }
                else if (elementPro == Element.water)
                {
                    waterPar.Stop();
                }
            }
            elementPro = value;
        }
    }

    /// <summary>
    /// Rules: equal elements change nothing; a normal holder takes the other's element, so normal
    /// meeting water becomes water; a non-normal holder meeting a normal one keeps its element; two
    /// different non-normal elements, such as fire and water, both become normal.
    /// </summary>
    public void SetMyElementPro(ElementProperty otherPro)
    {
        if (otherPro.ElementPro == elementPro)
            return;


        if (elementPro == Element.normal)
        {
            ElementPro = otherPro.ElementPro;
        }
        else
        {
            if (otherPro.ElementPro == Element.normal)
                return;
            else
            {
                ElementPro = Element.normal;
                otherPro.ElementPro = Element.normal;
            }
        }
    }
}
