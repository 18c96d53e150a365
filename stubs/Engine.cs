// A plain stand-in of Unity's sound, rendering, screen, application and resource members that the scripts call: not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture2D : Object { }

    public class AudioClip : Object
    {
        /// <summary>Stand-in only: how long the clip plays, in seconds.</summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        private float end;
        public AudioClip clip { get; set; }
        public bool isPlaying => Time.unscaledTime < end - 1e-4f;
        public void Play() { if (clip != null) end = Time.unscaledTime + clip.length; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> bools = new();
        public static int StringToHash(string name) => name.Aggregate(17, (hash, c) => hash * 31 + c);
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(int id) => bools.GetValueOrDefault(id);
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        /// <summary>
        /// Screen x and y become world x and y directly, unlike Unity, which maps pixels through
        /// the camera's projection.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        /// <summary>Stand-in only: the texture last set.</summary>
        public static Texture2D current { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => current = texture;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; }
        /// <summary>Settable in the stand-in: what the display offers and its current size.</summary>
        public static Resolution[] resolutions { get; set; } = { new Resolution { width = 1920, height = 1080 } };
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        /// <summary>Settable in the stand-in.</summary>
        public static string persistentDataPath { get; set; } =
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Timmy")).FullName;

        public static void Quit()
        {
            PlayerLoop.quit = true;
            PlayerLoop.toDestroy.AddRange(GameObject.all);
            PlayerLoop.DestroyPending();
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            bool found = Directory.Exists(folder) && Directory.EnumerateFiles(folder, path + ".*").Any();
            // A matching file yields an empty object named after the path, with none of the
            // asset's content that Unity loads.
            return found ? new T { name = path } : null;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new() { IncludeFields = true };
        /// <summary>
        /// Public properties are read and written here too, which Unity's JsonUtility skips.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public class AsyncOperation
    {
        internal int doneFrame;
        public bool isDone => PlayerLoop.frame >= doneFrame;
    }
}
