using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the engine would: loads the title scene, steps two seconds of frames and prints
/// what a player would see and hear.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.RegisterScene("Main", TitleScene.Build);
        SceneManager.LoadScene("Main");
        Engine.Run(2f);

        foreach (UIBase panel in UnityEngine.Object.FindObjectsOfType<UIBase>())
        {
            CanvasGroup group = panel.GetComponent<CanvasGroup>();
            Console.WriteLine($"{panel.name}: alpha {group.alpha}, takes input: {group.interactable}");
            foreach (UnityEngine.UI.Button button in panel.GetComponentsInChildren<UnityEngine.UI.Button>())
                Console.WriteLine($"  {button.name} button at scale {button.transform.localScale.x}");
        }
        Console.WriteLine("Selected: " + EventSystem.current.currentSelectedGameObject.name);
        AudioSource music = AudioManager.Instance.musicSource;
        Console.WriteLine($"Music: {music.clip.name}, playing: {music.isPlaying}");
    }
}
