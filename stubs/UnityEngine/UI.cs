// Stand-in for Unity's UI (UnityEngine.UI), events (UnityEngine.Events) and scene manager
// (UnityEngine.SceneManagement), as far as the game's scripts use them. Nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Slider : MonoBehaviour
    {
        float _value;
        /// <summary>
        /// Changing the bounds here leaves a value already set outside them as it is. Unity's
        /// Slider clamps the value again when minValue or maxValue changes.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        /// <summary>Clamped to minValue..maxValue.</summary>
        public float value { get => _value; set => _value = Math.Clamp(value, minValue, maxValue); }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(int index) { buildIndex = index; name = index >= 0 ? Engine.scenes[index].name : null; }
        public string name { get; }
        public int buildIndex { get; }
    }

    /// <summary>Loads take effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(Engine.active);
        /// <summary>Names only a loaded scene.</summary>
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(Engine.loaded.Contains(buildIndex) ? buildIndex : -1);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Engine.pending.Add((sceneBuildIndex, mode));
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(Engine.Index(sceneName), mode);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var operation = new AsyncOperation { scene = sceneBuildIndex, mode = mode };
            Engine.operations.Add(operation);
            return operation;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(Engine.Index(sceneName), mode);
    }
}
