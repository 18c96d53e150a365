using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the small scenes of the tests, as a scene file would, and clears the engine around each test.
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        PlayerLoop.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    public void Dispose() => PlayerLoop.Clear();

    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", string layer = "Default")
    {
        var gameObject = new GameObject(name) { tag = tag, layer = LayerMask.NameToLayer(layer) };
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    protected static T Collider<T>(GameObject gameObject, float width = 1, float height = 1, bool trigger = false) where T : Collider2D, new()
    {
        var collider = gameObject.AddComponent<T>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return collider;
    }

    protected static GameObject Ground(float x, float y, float width, float height = 1) 
    {
        var ground = Make("Ground", x, y, "Ground", "Ground");
        Collider<BoxCollider2D>(ground, width, height);
        return ground;
    }

    protected static AudioSource Sound(GameObject gameObject)
    {
        var source = gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { length = 1 };
        return source;
    }

    protected static TimmyDeathEventChannel DeathChannel() => Make("DeathEvents", tag: "DeathEventChannel").AddComponent<TimmyDeathEventChannel>();

    // Timmy as his prefab holds him: a 1 by 1 body standing at (x, y).
    protected static Timmy Timmy(float x = 0, float y = 0)
    {
        var timmy = Make("Timmy", x, y, "Timmy", "Timmy");
        timmy.AddComponent<Rigidbody2D>();
        Collider<CapsuleCollider2D>(timmy);
        timmy.AddComponent<Animator>();
        timmy.AddComponent<SpriteRenderer>();
        Sound(timmy);
        return timmy.AddComponent<Timmy>();
    }

    // Saving with its default data, Achievements and its display, as the MasterScene holds them.
    protected static Saving Saving(int saves = 2)
    {
        var data = new Saves { saves = new() };
        for (int i = 0; i < saves; i++)
            data.saves.Add(new Save
            {
                name = "Save" + i,
                levels = new() { new Level { name = "Level2" }, new Level { name = "Level3" } },
                achievements = new() { new Achievement { name = "Oh Shiny!" }, new Achievement { name = "You are a beast!" } }
            });
        var saving = Make("Saving").AddComponent<Saving>();
        Inspector.Set(saving, "levelData", data);
        var display = Make("Achievement");
        Make("AchievementText").AddComponent<TextMeshProUGUI>().transform.parent = display.transform;
        Make("AchievementImage").AddComponent<Image>().transform.parent = display.transform;
        Make("Achievements").AddComponent<Achievements>();
        return saving;
    }
}
