/*
 * Chapter button that locks itself, greyed and non-interactable, when no save file exists for that
 * chapter's first level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapProperty : MonoBehaviour
{
    bool isLocked;
    Button btn;
    Image img;

    [Range(1, 3)]
    public int chapNum;

    void Awake()
    {
        btn = GetComponent<Button>();
        img = GetComponent<Image>();

        // Values outside 1 to 3 match no case, so the setter never runs and the button keeps its
        // scene state.
        switch (chapNum)
        {
            case 1:
                IsLocked = !IOXml.FileExist("Lv1_1");
                break;
            case 2:
                IsLocked = !IOXml.FileExist("Lv2_1");
                break;
            case 3:
                IsLocked = !IOXml.FileExist("Lv3_1");
                break;
        }
    }

    /// <summary>
    /// The setter keeps button state and tint in step with the flag; btn and img must be cached
    /// before the first assignment, which Awake does first.
    /// </summary>
    public bool IsLocked
    {
        set
        {
            isLocked = value;
            btn.interactable = !value;
            if (value)
            {
                img.color = Color.grey;
            }
            else
            {
                img.color = Color.white;
            }
        }

        get
        {
            return isLocked;
        }
    }
}
