// The start: plays the host's part that Unity plays. It builds the MasterScene and the scenes that it loads
// in code (engine scenes are not in this repository), runs the frames and acts as the player.
using System;
using System.IO;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each step calls a component's method as a click would, then runs frames before printing; the
    /// order matters, since later steps find by name objects of the scene that earlier steps
    /// loaded.
    /// </summary>
    public static void Main()
    {
        Build();
        // A stub scene load reports done only on the frame after it was asked for, so one frame
        // alone could leave it pending.
        PlayerLoop.Run(2);
        var loader = GameObject.Find("SceneLoader").GetComponent<SceneLoader>();
        Console.WriteLine($"Started: {loader.CurrentSecondaryScene} loaded");

        // SavesMenu sits on the same MainMenu object, added in AddScenes; save index 0 is the one
        // printed as Save 1.
        GameObject.Find("MainMenu").GetComponent<MainMenu>().OpenSavesWindow();
        var savesMenu = GameObject.Find("MainMenu").GetComponent<SavesMenu>();
        savesMenu.SaveWasClicked(0);
        Console.WriteLine($"Save 1 chosen: Level3 unlocked: {GameObject.Find("Level3Button").GetComponent<Button>().interactable}");

        savesMenu.LaunchLevel("Level2");
        // Timmy starts at x = 0 and Level2's LevelEnd trigger, whose nextScene is Level3, sits at
        // x = 8; the wait stops once the loader reports another scene, or after 1000 frames.
        RunUntil(() => loader.CurrentSecondaryScene != "Level2");
        // If no AchievementText is found, the null-conditional chain gives null and "none" is
        // printed; a found object without the component would throw instead.
        var achievement = GameObject.Find("AchievementText")?.GetComponent<TextMeshProUGUI>().text ?? "none";
        Console.WriteLine($"Level2: Timmy walked to its end; {loader.CurrentSecondaryScene} loaded; achievement shown: {achievement}");

        PlayerLoop.Run(2);
        // The lambda finds Timmy afresh each frame, so it follows whichever Timmy exists then; in
        // Level3 the Spike sits at x = 4, between his start and LevelEnd.
        RunUntil(() => GameObject.Find("Timmy").GetComponent<Timmy>().IsDead);
        Console.WriteLine($"Level3: Timmy at x = {GameObject.Find("Timmy").transform.position.x:0.0} dead on the spike");
        GameObject.Find("RestartScene").GetComponent<RestartScene>().RestartTheScene();
        PlayerLoop.Run(2);
        var timmy = GameObject.Find("Timmy").GetComponent<Timmy>();
        Console.WriteLine($"Restarted {loader.CurrentSecondaryScene}: Timmy at x = {timmy.transform.position.x:0.0}, dead: {timmy.IsDead}");

        var pause = GameObject.Find("Pause").GetComponent<Pause>();
        pause.PauseGame();
        // Printed with no frame run since PauseGame, so it shows only what PauseGame itself set.
        Console.WriteLine($"Paused: time scale {Time.timeScale}");
        pause.GoToMainMenu();
        PlayerLoop.Run(2);
        Console.WriteLine($"Back to the {loader.CurrentSecondaryScene}: time scale {Time.timeScale}");

        GameObject.Find("MainMenu").GetComponent<MainMenu>().QuitGame();
        // This is persistentDataPath, while Build read the starting saves from the program's own
        // folder.
        Console.WriteLine($"Quit: saves written to {Path.Combine(Application.persistentDataPath, "Saves.json")}");
    }

    /// <summary>
    /// done is checked before every frame, so a condition already true runs none; after 1000 frames
    /// the loop gives up silently and the caller carries on regardless.
    /// </summary>
    public static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 1000 && !done(); frame++) PlayerLoop.Run(1);
    }

    // The MasterScene, and the scenes that SceneLoader loads beside it.
    public static void Build()
    {
        AddScenes();
        // Camera.main finds this object by its MainCamera tag, and its z of -10 becomes the origin
        // z of rays from ScreenPointToRay.
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        var virtualCamera = Make("CMvcam1");
        virtualCamera.AddComponent<CinemachineVirtualCamera>();
        virtualCamera.AddComponent<CinemachineConfiner2D>();
        Make("cm", parent: virtualCamera).AddComponent<CinemachineFramingTransposer>();
        // Both buttons must exist before the next line finds them by name; fields there are named
        // as strings for Inspector.Set, so renaming one in SceneLoader is not caught by the
        // compiler.
        Make("PauseButton").AddComponent<Button>();
        Make("RestartButton").AddComponent<Button>();
        Set(Make("SceneLoader").AddComponent<SceneLoader>(), ("loadingScreen", Make("LoadingScreen")),
            ("pauseButton", GameObject.Find("PauseButton")), ("resetButton", GameObject.Find("RestartButton")));

        // File.ReadAllText throws if Saves.json is missing beside the program, stopping Build
        // before the rest of the MasterScene exists.
        var saves = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Saves.json"));
        Set(Make("Saving").AddComponent<Saving>(), ("levelData", JsonUtility.FromJson<Saves>(saves)));
        var display = Make("Achievement");
        Make("AchievementText", parent: display).AddComponent<TextMeshProUGUI>();
        Make("AchievementImage", parent: display).AddComponent<Image>();
        Make("Achievements").AddComponent<Achievements>();

        var music = Make("AudioManager");
        music.AddComponent<AudioSource>();
        Set(music.AddComponent<AudioManager>(), ("playlist", new[] { new AudioClip { name = "Forest", length = 90 }, new AudioClip { name = "Cave", length = 90 } }));
        Make("DeathEvents", tag: "DeathEventChannel").AddComponent<TimmyDeathEventChannel>();
        Make("WaterEvents", tag: "WaterEventChannel").AddComponent<WaterStateChangedEventChannel>();
        var pausePanel = Make("PausePanel");
        pausePanel.SetActive(false);
        Make("Pause").AddComponent<Pause>().pauseMenuUI = pausePanel;
        Make("RestartScene").AddComponent<RestartScene>();
        Make("MouseInput").AddComponent<MouseInput>();
    }

    private static void AddScenes()
    {
        SceneManager.AddScene("MainMenu", () =>
        {
            var menu = Make("MainMenu");
            // One mixer is shared by MainMenu and SettingsMenu, so both work on the same values.
            var mixer = new AudioMixer();
            GameObject settingsWindow = Make("SettingsWindow"), savesWindow = Make("SavesWindow"), levelsWindow = Make("LevelsWindow");
            Make("Level3Button", parent: levelsWindow).AddComponent<Button>();
            Set(menu.AddComponent<MainMenu>(), ("audioMixer", mixer), ("settingsWindow", settingsWindow), ("savesWindow", savesWindow));
            Set(menu.AddComponent<SavesMenu>(), ("SavesWindow", savesWindow), ("LevelsWindow", levelsWindow),
                ("Level2Button", Make("Level2Button", parent: levelsWindow)), ("Level3Button", GameObject.Find("Level3Button")));
            Set(menu.AddComponent<SettingsMenu>(), ("audioMixer", mixer), ("resolutionDropdown", Make("DropdownResolution").AddComponent<TMP_Dropdown>()));
            // The windows are hidden only after every lookup above, as GameObject.Find in Unity
            // does not return inactive objects.
            foreach (var window in new[] { settingsWindow, savesWindow, levelsWindow }) window.SetActive(false);
        });
        AddLevel("Level2", "Level3", "WaterButton");
        AddLevel("Level3", "Credits", "GravityButton");
        SceneManager.AddScene("Credits", () => Make("Credits").AddComponent<Credits>());
    }

    /// <summary>
    /// The delegate runs on each load of the scene, so every load builds fresh objects.
    /// </summary>
    private static void AddLevel(string name, string nextScene, string levelButton) => SceneManager.AddScene(name, () =>
    {
        // 30 wide and 1 high at (10, -1): x from -5 to 25, top at -0.5, where the 1 by 1 Timmy at
        // y = 0 rests with his bottom also at -0.5.
        Box<BoxCollider2D>("Ground", 10, -1, 30, layer: "Ground");
        Box<CompositeCollider2D>("CameraEdge", 10, 5, 40, 20, trigger: true);
        Timmy(0, 0);
        Set(Box<BoxCollider2D>("LevelEnd", 8, 0, trigger: true).AddComponent<LevelEnd>(), ("nextScene", nextScene));
        var button = Make(levelButton);
        button.AddComponent<Button>();
        var image = button.AddComponent<Image>();
        // Only Level2 gets the water button; any other name, Level3 here, gets the gravity button
        // and a spike.
        if (name == "Level2")
        {
            Set(button.AddComponent<WaterButtonSpriteChange>(), ("image", image), ("Up", new Sprite()), ("Down", new Sprite()));
            button.AddComponent<Temperature>();
        }
        else
        {
            Set(button.AddComponent<GravityButtonSpriteChange>(), ("image", image), ("Up", new Sprite()), ("Down", new Sprite()));
            button.AddComponent<Gravity>();
            Box<BoxCollider2D>("Spike", 4, 0, trigger: true).AddComponent<Spike>();
        }
    });

    public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", string layer = "Default", GameObject parent = null)
    {
        var gameObject = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        gameObject.transform.position = new Vector3(x, y);
        if (parent != null) gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    public static GameObject Box<T>(string name, float x, float y, float width = 1, float height = 1, bool trigger = false, string layer = "Default") where T : Collider2D, new()
    {
        var box = Make(name, x, y, layer: layer);
        var collider = box.AddComponent<T>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    public static AudioSource Sound(GameObject gameObject)
    {
        var source = gameObject.AddComponent<AudioSource>();
        // A 1 second clip, so the stub source reports isPlaying for about a second of unscaled
        // time after Play.
        source.clip = new AudioClip { length = 1 };
        return source;
    }

    // Timmy as his prefab holds him: a 1 by 1 body standing at (x, y).
    public static Timmy Timmy(float x, float y)
    {
        var timmy = Make("Timmy", x, y, "Timmy", "Timmy");
        // RigidbodyType2D's first value is Dynamic, so the body falls under gravity and each
        // physics step pushes it out of the Ground box.
        timmy.AddComponent<Rigidbody2D>();
        timmy.AddComponent<CapsuleCollider2D>();
        timmy.AddComponent<Animator>();
        timmy.AddComponent<SpriteRenderer>();
        Sound(timmy);
        return timmy.AddComponent<Timmy>();
    }

    public static T Set<T>(T component, params (string field, object value)[] fields)
    {
        // Pairs are applied in order, so a field named twice keeps the last value; returning the
        // component lets Set wrap AddComponent in one expression.
        foreach (var (field, value) in fields) Inspector.Set(component, field, value);
        return component;
    }
}
