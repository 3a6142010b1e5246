// Stand-in for the Unity engine: only what DarkMode calls.
using System.Reflection;

namespace UnityEngine
{
    public record struct Color(float r, float g, float b, float a = 1f)
    {
        public static Color white => new(1f, 1f, 1f);
        public float grayscale => 0.299f * r + 0.587f * g + 0.114f * b;

        public static Color operator *(Color c, Vector4 v) => new(c.r * v.x, c.g * v.y, c.b * v.z, c.a * v.w);
    }

    public record struct Vector4(float x, float y, float z, float w);

    public static class Mathf
    {
        public static bool Approximately(float a, float b) => Math.Abs(a - b) < 1e-6f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Object
    {
        public string name;

        public static T[] FindObjectsOfType<T>(bool includeInactive) => GameObject.scene.Select(o => o.component).OfType<T>().ToArray();

        internal static void Call(object target, string method) => target?.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, null);
    }

    public class Component : Object
    {
    }

    public class MonoBehaviour : Component
    {
    }

    public class Camera : Component
    {
        public Color backgroundColor;

        /// <summary>
        /// Returns the first Camera and throws when there is none; Unity returns the first enabled
        /// camera tagged MainCamera, or null.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>(true)[0];
    }

    public class Light : Component
    {
        public float intensity;
        public Color color;
    }

    public class GameObject : Object
    {
        public static List<GameObject> scene = new();
        internal Component component;
        string path;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            path = parent?.path + "/" + name;
            scene.Add(this);
        }

        public static GameObject Find(string path) => scene.Find(o => o.path == path);

        public T AddComponent<T>() where T : Component, new()
        {
            T added = new() { name = name };
            // A GameObject holds one component here, so adding another replaces it; Unity keeps
            // all of them.
            component = added;
            Call(added, "Awake");
            return added;
        }

        public T GetComponent<T>() => (T)(object)component;

        public T[] GetComponentsInChildren<T>(bool includeInactive) => scene.Where(o => (o.path + "/").StartsWith(path + "/")).Select(o => o.component).OfType<T>().ToArray();
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        /// <summary>
        /// Defaults to dark grey here; Unity's Graphic defaults to white.
        /// </summary>
        public Color color = new(0.2f, 0.2f, 0.2f);
    }

    public class Text : Graphic
    {
    }

    public class Image : Graphic
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string name, Action build)
        {
            GameObject.scene.Clear();
            build();
            sceneLoaded?.Invoke(new(name), LoadSceneMode.Single);
            GameObject.scene.ForEach(o => Object.Call(o.component, "Start"));
        }
    }
}
