// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ and example/ call,
// written from those callers. A scene is a list of objects; Engine.Frame runs one frame over it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Transform
    {
        public Vector3 position;

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        /// <summary>Calls the named method, private ones too, on each component that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                Engine.Call(component, methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Copies the object (its name and tag) into the scene at the given place.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            return copy;
        }

        /// <summary>Takes the object out of the scene after that many seconds of frames.</summary>
        public static void Destroy(GameObject obj, float t) => Engine.destroying.Add((obj, t));
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
    }

    public class Animator : Behaviour
    {
        /// <summary>The triggers set and not reset, for the host to read.</summary>
        public HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    public class AudioSource : Behaviour
    {
        public int plays;

        public void Play() => plays++;
    }

    public enum KeyCode { A }

    public static class Input
    {
        /// <summary>Set by the host for one frame.</summary>
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool click;

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The player loop over the loaded scene.</summary>
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        internal static List<(GameObject obj, float t)> destroying = new List<(GameObject, float)>();

        /// <summary>One frame: Start once before a component's first Update, then FixedUpdate, then
        /// Update, each only on active objects; then the input of the frame is spent.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started).ToList())
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (string method in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour script in Scripts().Where(s => s.started).ToList())
                    if (script.gameObject.activeInHierarchy)
                        Call(script, method);
            Input.keys.Clear();
            Input.click = false;
            destroying = destroying.Select(d => (d.obj, d.t - Time.deltaTime)).ToList();
            scene.RemoveAll(o => destroying.Any(d => d.obj == o && d.t <= 0));
            destroying.RemoveAll(d => d.t <= 0);
        }

        /// <summary>Leaves the scene: OnDestroy on each started script, then the objects go.</summary>
        public static void Unload()
        {
            foreach (MonoBehaviour script in scene.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.started).ToList())
                Call(script, "OnDestroy");
            scene.Clear();
        }

        static IEnumerable<MonoBehaviour> Scripts() =>
            scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>();

        internal static void Call(Component component, string method, params object[] args)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null && info.GetParameters().Length == args.Length)
                info.Invoke(component, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build index asked for, -1 for none; the host loads it after the frame.</summary>
        public static int requested = -1;

        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}
