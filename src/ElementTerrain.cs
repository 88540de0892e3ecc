/*
 * While a player or enemy stays in the trigger, its element is forced to elementPro; the
 * inequality check keeps effects and sounds from replaying every physics step.
 */
using UnityEngine;

public class ElementTerrain : MonoBehaviour
{

    public Element elementPro;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            ElementProperty elePro = other.GetComponent<ElementProperty>();

            if (elePro.ElementPro != elementPro)
            {
                elePro.ElementPro = elementPro;
            }
        }
    }

}
