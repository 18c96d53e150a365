using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests : SceneTest
{
    [Fact]
    public void PauseStopsTimeAndTheLevelButtonAndShowsThePanel()
    {
        var button = Make("WaterButton").AddComponent<Button>();
        var panel = Make("PausePanel");
        var pause = Make("Pause").AddComponent<Pause>();
        pause.pauseMenuUI = panel;
        panel.SetActive(false);

        pause.PauseGame();
        Assert.Equal((0f, false, true), (Time.timeScale, button.interactable, panel.activeSelf));

        pause.PauseGame();
        Assert.Equal((1f, true, false), (Time.timeScale, button.interactable, panel.activeSelf));
    }
}
