using Cinemachine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class FlowTests : SceneTest
{
    [Fact]
    public void StartLoadsTheMainMenuWithoutTheLevelButtons()
    {
        Build();
        PlayerLoop.Run(2);
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.Equal("MainMenu", Find<SceneLoader>("SceneLoader").CurrentSecondaryScene);
        Assert.Null(GameObject.Find("PauseButton"));
        Assert.Null(GameObject.Find("RestartButton"));
        Assert.Null(GameObject.Find("LoadingScreen"));
    }

    [Fact]
    public void ALevelReplacesTheMenuShowsTheButtonsAndTheCameraFollowsTimmy()
    {
        Build();
        PlayerLoop.Run(2);
        var loader = Find<SceneLoader>("SceneLoader");
        loader.LoadNextScene("Level2");
        Assert.NotNull(GameObject.Find("LoadingScreen"));
        PlayerLoop.Run(2);
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.Null(GameObject.Find("LoadingScreen"));
        Assert.NotNull(GameObject.Find("PauseButton"));
        Assert.NotNull(GameObject.Find("RestartButton"));
        Assert.Same(GameObject.Find("Timmy").transform, Find<CinemachineVirtualCamera>("CMvcam1").Follow);
        Assert.Same(Find<CompositeCollider2D>("CameraEdge"), Find<CinemachineConfiner2D>("CMvcam1").m_BoundingShape2D);

        loader.LoadNextScene("MainMenu");
        PlayerLoop.Run(2);
        Assert.Null(GameObject.Find("Timmy"));
        Assert.Null(GameObject.Find("PauseButton"));
    }

    [Fact]
    public void SavingKeepsEachSlotAndReadsBackWhatItWrote()
    {
        Build();
        PlayerLoop.Run(1);
        var saving = Find<Saving>("Saving");
        Assert.False(saving.CheckIfLevelIsDone("Level2"));
        saving.CurrentSaveIndex = 1;
        saving.LevelWasFinished("Level2");
        saving.AchievementWasOptained("Oh Shiny!");
        saving.CurrentSaveIndex = 0;
        Assert.False(saving.CheckIfLevelIsDone("Level2") || saving.CheckIfAchievementIsDone("Oh Shiny!"));

        PlayerLoop.Clear();
        Build();
        PlayerLoop.Run(1);
        saving = Find<Saving>("Saving");
        saving.CurrentSaveIndex = 1;
        Assert.True(saving.CheckIfLevelIsDone("Level2") && saving.CheckIfAchievementIsDone("Oh Shiny!"));
    }

    [Fact]
    public void PauseTogglesTimeTheLevelButtonAndThePanelAndLeadsToTheMainMenu()
    {
        var loader = Level("Level2");
        var button = Find<Button>("WaterButton");
        var pause = Find<Pause>("Pause");

        pause.PauseGame();
        Assert.Equal((0f, false), (Time.timeScale, button.interactable));
        Assert.NotNull(GameObject.Find("PausePanel"));
        pause.PauseGame();
        Assert.Equal((1f, true), (Time.timeScale, button.interactable));
        Assert.Null(GameObject.Find("PausePanel"));

        pause.PauseGame();
        pause.GoToMainMenu();
        PlayerLoop.Run(2);
        Assert.Equal((1f, "MainMenu"), (Time.timeScale, loader.CurrentSecondaryScene));
    }
}
