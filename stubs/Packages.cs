// A plain stand-in of the Unity packages that the scripts call (UI, Audio, SceneManagement, InputSystem,
// Rendering.Universal, TextMeshPro, Cinemachine): not their code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite { get; set; } }
    public class Button : Behaviour { public bool interactable { get; set; } = true; }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> floats = new();
        public bool SetFloat(string name, float value) { floats[name] = value; return true; }
        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Additive }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new();
        internal static string building;

        /// <summary>Stand-in only: puts a scene in the build; build creates its objects.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            // Operations complete in the order asked for: a scene being unloaded is gone before this one is built.
            PlayerLoop.DestroyPending();
            building = sceneName;
            try { scenes[sceneName](); }
            finally { building = null; }
            return new AsyncOperation { doneFrame = PlayerLoop.frame + 1 };
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            PlayerLoop.toDestroy.AddRange(GameObject.all.Where(o => o.scene == sceneName));
            return new AsyncOperation { doneFrame = PlayerLoop.frame + 1 };
        }
    }
}

namespace UnityEngine.InputSystem
{
    [Serializable]
    public class InputAction
    {
        private bool enabled;
        private float value;
        public event Action<CallbackContext> performed;
        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public T ReadValue<T>() where T : struct => (T)(object)value;

        /// <summary>Stand-in only: the key or button goes down.</summary>
        public void Press()
        {
            value = 1;
            if (enabled) performed?.Invoke(new CallbackContext());
        }

        /// <summary>Stand-in only: the key or button goes up.</summary>
        public void Release() => value = 0;

        public struct CallbackContext { }
    }

    public class Vector2Control
    {
        /// <summary>Stand-in only: the point on the screen.</summary>
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour { public float intensity { get; set; } = 1f; }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour { public string text { get; set; } }

    public class TMP_Dropdown : Behaviour
    {
        /// <summary>The options' texts (Unity keeps OptionData).</summary>
        public List<string> options { get; } = new();
        public int value { get; set; }
        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        public void RefreshShownValue() { }
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour { public Transform Follow { get; set; } }
    public class CinemachineConfiner2D : MonoBehaviour { public Collider2D m_BoundingShape2D; }
    public class CinemachineFramingTransposer : MonoBehaviour { public Vector3 m_TrackedObjectOffset; }
}
