using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests
{
    public MenuTests() => Host.Fresh();

    [Fact]
    public void StartEntersTheTitlePanelWithItsMusic()
    {
        Host.Load("Main", TitleScene.Build);
        Engine.Run(1f);

        MainUI main = Object.FindObjectOfType<MainUI>();
        Assert.True(main.GetComponent<CanvasGroup>().interactable);
        Assert.Equal(Vector3.one, main.startBtn.transform.localScale);
        Assert.Equal(Vector3.one, main.achieveBtn.transform.localScale);
        Assert.Equal(main.startBtn, EventSystem.current.currentSelectedGameObject);
        Assert.Equal("MainBGM", AudioManager.Instance.musicSource.clip.name);
        Assert.True(AudioManager.Instance.musicSource.isPlaying);
    }
}
