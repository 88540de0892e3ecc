/*
 * Start-up hook that shows MainUI and starts the main menu music when the scene begins.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour
{
    private void Start()
    {
        UIManager.Instance.PushUIPanel("MainUI");
        AudioManager.Instance.PlayBGM("MainBGM");
    }
}
