using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its small scene with the example's helpers (as a scene file would) on a cleared engine,
// with its saves in a folder of its own.
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Each test starts from a cleared engine with a new temp folder for saves, so no test reads
    /// another's files.
    /// </summary>
    protected SceneTest()
    {
        PlayerLoop.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    /// <summary>
    /// Cleared again so nothing carries over into the next test.
    /// </summary>
    public void Dispose() => PlayerLoop.Clear();

    protected static GameObject Ground(float x, float y, float width, float height = 1) => Box<BoxCollider2D>("Ground", x, y, width, height, layer: "Ground");

    // Timmy at x 0 on a long ground, with the death channel that he publishes on.
    protected static Timmy Walker()
    {
        DeathChannel();
        Ground(0, -1, 30);
        return Timmy(0, 0);
    }

    protected static TimmyDeathEventChannel DeathChannel() => Make("DeathEvents", tag: "DeathEventChannel").AddComponent<TimmyDeathEventChannel>();

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // How fast it went along x over the frames run.
    protected static float Speed(Component body, int frames = 10)
    {
        float x = body.transform.position.x;
        PlayerLoop.Run(frames);
        // Distance along x over the time run; a move of 0.4 over 10 frames with a step of 0.02
        // gives 2 units per second.
        return (body.transform.position.x - x) / (frames * Time.step);
    }

    // A serialized field that the scene set (a window, a mixer, a key).
    protected static T Field<T>(object component, string name) =>
        (T)component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(component);

    /// <summary>
    /// Two frames after building and after loading, so each load has taken effect before the loader
    /// is returned.
    /// </summary>
    protected static SceneLoader Level(string level)
    {
        Build();
        PlayerLoop.Run(2);
        var loader = Find<SceneLoader>("SceneLoader");
        loader.LoadNextScene(level);
        PlayerLoop.Run(2);
        return loader;
    }
}
