/*
 * A door that opens for a player or enemy whose current element equals elementPro, by hiding its
 * sprite and disabling its blocking collider. It closes again when any player or enemy leaves its
 * trigger.
 */
using UnityEngine;

public class ElementDoor : MonoBehaviour {

    public Element elementPro;

    public BoxCollider2D boxCollider;
    public SpriteRenderer spRender;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            // Bodies of any other element leave the door shut.
            if (other.GetComponent<ElementProperty>().ElementPro == elementPro)
            {
                boxCollider.enabled = false;
                spRender.enabled = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Enemy")
        {
            if (!boxCollider.enabled)
            {
                boxCollider.enabled = true;
                spRender.enabled = true;
            }
        }
    }
}
