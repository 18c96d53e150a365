/*
 * Exercises the menu, save, achievement, music and level-flow components in small scenes built by
 * the SceneTest helpers. Each test drives time with PlayerLoop.Run and reads private serialized
 * fields through Field to check windows, mixers, buttons and dropdowns. Saves and achievements are
 * observed through the Saving object, whose state lives in the per-test persistent data folder
 * that SceneTest creates.
 */
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests : SceneTest
{
    [Fact]
    public void RestartKeyAndButtonReloadTheLevelWithALivingTimmy()
    {
        // Level builds the base scene and loads Level3 through the SceneLoader, running two frames
        // after each step so lookups below see the loaded scene.
        Level("Level3");
        var restart = Find<RestartScene>("RestartScene");
        int deaths = 0;
        // Each pass of the loop kills Timmy once, so the two restart paths together must publish
        // exactly two deaths.
        Find<TimmyDeathEventChannel>("DeathEvents").OnDeath += () => deaths++;
        // The camera is found once, before any restart, so the checks below show it survives
        // reloads and is rewired to each new Timmy.
        var camera = Find<CinemachineVirtualCamera>("CMvcam1");
        // Timmy dies on the level's spike; the reloaded level's spike must not meet the old Timmy.
        foreach (var restartTheScene in new System.Action[] { () => Field<InputAction>(restart, "restartKey").Press(), restart.RestartTheScene })
        {
            // Looked up anew on each pass because the previous restart replaced Timmy.
            var timmy = Find<Timmy>("Timmy");
            timmy.transform.position = GameObject.Find("Spike").transform.position;
            PlayerLoop.Run(2);
            Assert.True(timmy.IsDead);
            restartTheScene();
            PlayerLoop.Run(2);
            // A different instance proves the level was reloaded rather than the old Timmy
            // revived.
            Assert.NotSame(timmy, Find<Timmy>("Timmy"));
            Assert.False(Find<Timmy>("Timmy").IsDead);
            Assert.Same(GameObject.Find("Timmy").transform, camera.Follow);
            Assert.Same(Find<CompositeCollider2D>("CameraEdge"), camera.GetComponent<CinemachineConfiner2D>().m_BoundingShape2D);
        }
        Assert.Equal(2, deaths);
        // Restarting reloads the same secondary scene instead of moving on.
        Assert.Equal("Level3", Find<SceneLoader>("SceneLoader").CurrentSecondaryScene);
    }

    [Fact]
    public void MainMenuSetsTheVolumesAndFullScreenOpensItsWindowsAndQuits()
    {
        // Starting windowed lets the assertion below show that the menu itself switched full
        // screen on.
        Screen.fullScreen = false;
        Build();
        PlayerLoop.Run(2);
        var menu = Find<MainMenu>("MainMenu");
        var mixer = Field<AudioMixer>(menu, "audioMixer");
        mixer.GetFloat("music", out var music);
        mixer.GetFloat("sound", out var sound);
        Assert.Equal((0f, 0f, true), (music, sound, Screen.fullScreen));

        menu.OpenSavesWindow();
        menu.SettingsButton();
        // Opening settings leaves the saves window open, so both are active at once.
        Assert.True(Field<GameObject>(menu, "savesWindow").activeSelf && Field<GameObject>(menu, "settingsWindow").activeSelf);
        menu.CloseSettingsWindow();
        Assert.False(Field<GameObject>(menu, "settingsWindow").activeSelf);

        // Quitting removes the Saving object and leaves Saves.json in this test's own data folder.
        menu.QuitGame();
        Assert.Null(GameObject.Find("Saving"));
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Saves.json"));
    }

    [Fact]
    public void SettingsOfferEachResolutionOnceAndSetScreenAndVolumes()
    {
        var full = new Resolution { width = 1920, height = 1080 };
        // 1920x1080 is listed twice, so three resolutions must give two dropdown options; the
        // current 1280x720 is the second unique entry, hence value 1.
        Screen.resolutions = new[] { full, full, new Resolution { width = 1280, height = 720 } };
        Screen.SetResolution(1280, 720, true);
        Build();
        PlayerLoop.Run(2);
        var settings = Find<SettingsMenu>("MainMenu");
        var dropdown = Find<TMP_Dropdown>("DropdownResolution");
        Assert.Equal(new List<string> { "1920x1080", "1280x720" }, dropdown.options);
        Assert.Equal(1, dropdown.value);

        // Index 0 refers to the deduplicated list, so it selects 1920x1080.
        settings.SetResolution(0);
        settings.SetFullScreen(false);
        settings.SetMusicVolume(-20);
        settings.SetSoundVolume(-10);
        var mixer = Field<AudioMixer>(settings, "audioMixer");
        mixer.GetFloat("music", out var music);
        mixer.GetFloat("sound", out var sound);
        Assert.Equal((1920, 1080, false, -20f, -10f), (Screen.width, Screen.height, Screen.fullScreen, music, sound));
    }

    [Fact]
    public void ASaveSlotUnlocksLevel3OnlyOnceItsLevel2IsDone()
    {
        Build();
        PlayerLoop.Run(2);
        var saves = Find<SavesMenu>("MainMenu");
        // A fresh slot opens the levels window with Level3 still locked.
        saves.SaveWasClicked(1);
        var level3 = Field<GameObject>(saves, "Level3Button").GetComponent<Button>();
        Assert.True(Field<GameObject>(saves, "LevelsWindow").activeSelf);
        Assert.False(level3.interactable);

        // Level2 is marked done on the slot clicked last; clicking slot 1 again refreshes the
        // buttons, while slot 0 has no such record and locks Level3 again.
        Find<Saving>("Saving").LevelWasFinished("Level2");
        saves.SaveWasClicked(1);
        Assert.True(level3.interactable);
        saves.SaveWasClicked(0);
        Assert.False(level3.interactable);

        // Reopening the saves window gives both exit calls an open window to close.
        Find<MainMenu>("MainMenu").OpenSavesWindow();
        saves.ExitLevelsWasClicked();
        saves.ExitSavesWasClicked();
        Assert.False(Field<GameObject>(saves, "LevelsWindow").activeSelf || Field<GameObject>(saves, "SavesWindow").activeSelf);
        saves.LaunchLevel("Level2");
        PlayerLoop.Run(2);
        Assert.NotNull(GameObject.Find("Timmy"));
    }

    [Fact]
    public void AGemKillsAndGivesOhShinyOnceAndOnlyToTimmy()
    {
        Build();
        Ground(0, -1, 20);
        Box<BoxCollider2D>("Gem", 2, 0, trigger: true).AddComponent<Gem>();
        // An untagged Timmy walks into the gem at x 2 within 50 frames and dies, but no
        // achievement appears, so the reward depends on the tag.
        var other = Timmy(0, 0);
        other.gameObject.tag = "Untagged";
        PlayerLoop.Run(50);
        Assert.True(other.IsDead);
        Assert.Null(GameObject.Find("Achievement"));
        Object.Destroy(other.gameObject);

        var timmy = Timmy(0, 0);
        PlayerLoop.Run(50);
        Assert.True(timmy.IsDead);
        // The first tagged death by the gem shows the popup with its icon and records the
        // achievement.
        Assert.Equal("Oh Shiny!", Find<TextMeshProUGUI>("AchievementText").text);
        Assert.Equal("skill_icons19", Find<Image>("AchievementImage").sprite.name);
        Assert.True(Find<Saving>("Saving").CheckIfAchievementIsDone("Oh Shiny!"));
        // After 150 more frames the popup is gone.
        PlayerLoop.Run(150);
        Assert.Null(GameObject.Find("Achievement"));

        Object.Destroy(timmy.gameObject);
        // With the achievement already recorded, a third death by the gem shows no popup.
        Timmy(0, 0);
        PlayerLoop.Run(50);
        Assert.Null(GameObject.Find("Achievement"));
    }

    [Fact]
    public void CreditsLeadToTheMainMenuAndAPanelHides()
    {
        var loader = Level("Credits");
        Find<Credits>("Credits").LoadMainMenu();
        PlayerLoop.Run(2);
        Assert.Null(GameObject.Find("Credits"));
        Assert.Equal("MainMenu", loader.CurrentSecondaryScene);

        // PanelHandler needs nothing else in the scene to hide its object.
        var panel = Make("Panel").AddComponent<PanelHandler>();
        panel.Deactivate();
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void MusicPlaysThePlaylistRoundAndRound()
    {
        var music = Make("AudioManager");
        var source = music.AddComponent<AudioSource>();
        // Two clips of one second each; the frames run below first pass the end of the first clip,
        // then the second, so playback wraps back to the first.
        Set(music.AddComponent<AudioManager>(), ("playlist", new[] { new AudioClip { name = "first", length = 1 }, new AudioClip { name = "second", length = 1 } }));
        PlayerLoop.Run(1);
        Assert.Equal("first", source.clip.name);
        PlayerLoop.Run(60);
        Assert.Equal("second", source.clip.name);
        PlayerLoop.Run(50);
        Assert.Equal("first", source.clip.name);
    }

    [Fact]
    public void TheLevelEndMarksTheLevelDoneInTheCurrentSlotAndLoadsTheNext()
    {
        var loader = Level("Level2");
        var saving = Find<Saving>("Saving");
        // Slot 1 is made current so the level end records its progress there.
        saving.CurrentSaveIndex = 1;
        // 250 frames let Timmy reach the level end, which loads Level3, whose GravityButton is
        // then present.
        PlayerLoop.Run(250);
        Assert.Equal("Level3", loader.CurrentSecondaryScene);
        Assert.NotNull(GameObject.Find("GravityButton"));
        Assert.True(saving.CheckIfLevelIsDone("Level2"));
        // Slot 0 carries no record of Level2, so progress is kept per slot.
        saving.CurrentSaveIndex = 0;
        Assert.False(saving.CheckIfLevelIsDone("Level2"));
    }
}
