// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only what the
// game's scripts call, and PlayerLoop.Frame, which runs one frame for the host. It draws and plays nothing:
// each change a player would see or hear is one console line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Marks the object, its components and its children destroyed at once, unlike Unity, which
        /// destroys them at the end of the current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (!(o is GameObject g)) return;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(t => Destroy(t.gameObject));
        }

        public static T FindObjectOfType<T>() where T : Object =>
            SceneManager.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value != activeSelf) PlayerLoop.Show(name + (value ? " shown" : " hidden"));
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Matches the whole name only, unlike Unity, whose Find also takes a path such as
        /// Parent/Child.
        /// </summary>
        public static GameObject Find(string name) =>
            SceneManager.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Accepts any tag string and gives null when no active object carries it, unlike Unity,
        /// which throws for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            SceneManager.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, Time.time + time));
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 eulerAngles;

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => Set(true, " playing");
        public void Stop() => Set(false, " stopped");

        void Set(bool playing, string change)
        {
            if (playing != isPlaying) PlayerLoop.Show(name + change);
            isPlaying = playing;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds ints only, in memory, so values last until DeleteAll or the end of the process,
        /// unlike Unity, which also stores floats and strings and keeps them on disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode[] keysDown = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            PlayerLoop.Show("Game quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => PlayerLoop.Show("Opened " + url);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>The engine's player loop: Frame runs one frame of the active scene.</summary>
    public static class PlayerLoop
    {
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes =
            new List<(MonoBehaviour, string, float)>();
        internal static bool loading;

        internal static void Show(string line)
        {
            if (!loading) Console.WriteLine(line);
        }

        public static void Frame(float deltaTime, params KeyCode[] keysDown)
        {
            Time.time += deltaTime * Time.timeScale;
            Input.keysDown = keysDown;
            var scripts = SceneManager.objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts.Where(s => !s.awoken && Live(s))) { s.awoken = true; Call(s, "Awake"); }
            foreach (var s in scripts.Where(s => !s.started && Live(s))) { s.started = true; Call(s, "Start"); }
            foreach (var s in scripts.Where(Live)) Call(s, "Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method);
            }
            foreach (var s in scripts.Where(Live)) Call(s, "LateUpdate");
            Input.keysDown = new KeyCode[0];
        }

        static bool Live(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour target, string method)
        {
            try
            {
                target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static Scene active;

        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Destroys the old scene and builds the new one before returning, unlike Unity, where
        /// loading completes in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            objects.ForEach(Object.Destroy);
            objects.Clear();
            PlayerLoop.invokes.Clear();
            active = new Scene { name = sceneName };
            PlayerLoop.loading = true;
            sceneLoaded?.Invoke(active);
            PlayerLoop.loading = false;
            PlayerLoop.Show("Scene " + sceneName + " loaded");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown) PlayerLoop.Show(name + ": " + value);
                shown = value;
            }
        }
    }

    public class Image : Behaviour
    {
        public override bool enabled
        {
            get => base.enabled;
            set
            {
                if (value && !base.enabled) PlayerLoop.Show(name + " shown");
                base.enabled = value;
            }
        }
    }
}
