// Stand-in for the Unity engine (UnityEngine), not a rebuild: only what the game's scripts call,
// plus a host side (Host, new GameObject, AddComponent, SendMessage) with which example/ and the
// tests build scenes, run frames, hold a key or a touch and make two objects collide.
// Nothing is drawn, nothing is heard and physics is not simulated: a collision happens when the
// host calls Host.Collide, and a Rigidbody only keeps its velocity.
// The Android side is a billing stand-in: it always answers unpaid; only a test may change that.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // A copy of the object holding the component, with its components and children, in the scene.
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject copy = original.gameObject.Copy(null);
            return (T)copy.components[original.gameObject.components.IndexOf(original)];
        }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here, including removal from Host.objects; Unity
            // delays it until after the current Update loop.
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform)
                Destroy(child.gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            Host.objects.Remove(gameObject);
        }

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        // Runs to the first yield now; the host goes on with it after each frame's Update.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Host.coroutines.Add((this, routine));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity would also call OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake on a newly added script at once; this stub never calls Awake.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method, private ones included, on every script of the object, as Unity calls a button's handler.
        public void SendMessage(string methodName, object value = null)
        {
            if (!Host.Call(this, methodName, value))
                Debug.Log($"SendMessage {methodName} has no receiver!");
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.localPosition = parent == null ? transform.position : transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            copy.transform.Attach(parent);
            foreach (Component component in components.Skip(1))
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                clone.started = false;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                Attach(value);
                position = world;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public void Translate(Vector3 translation) => localPosition = localPosition + translation;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { W = 119 }

    public static class Input
    {
        public static int touchCount => Host.touches;
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Host.pendingScene = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation { scene = name };
            Host.loads.Add(operation);
            return operation;
        }

        public static void Quit() => Host.quit = true;
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool isDone => progress >= 1;
    }

    // Kept in a text file in the working directory, one key=value a line.
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps PlayerPrefs in platform storage such as the registry, not in a file in the
        /// working directory.
        /// </summary>
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => !File.Exists(FileName) ? new Dictionary<string, string>()
            : File.ReadAllLines(FileName).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);

        static void Write(string key, string value)
        {
            Dictionary<string, string> all = Read();
            all[key] = value;
            File.WriteAllLines(FileName, all.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        public static void SetInt(string key, int value) => Write(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Read().TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Write(key, value);
        public static void DeleteAll() => File.Delete(FileName);
    }

    // The game's log, on standard error.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        /// <summary>
        /// This gives values from 0 up to but not including 1; Unity's Random.value may also return
        /// 1.
        /// </summary>
        public static float value => (float)generator.NextDouble();
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause; in Unity it also turns false when the clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider => gameObject.GetComponent<Collider>();
    }

    public class AndroidJavaObject
    {
        internal static string buyAnswer = "unpaid";

        // The billing side's "buy": answers the named object at once with getAndroidMsg.
        public void Call(string methodName, params object[] args) => GameObject.Find((string)args[0]).SendMessage("getAndroidMsg", buyAnswer);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored, and GetStatic returns a new object, where Unity would read
        /// the Java static field.
        /// </summary>
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : new() => new T();
    }

    // What Unity does around the scripts: scenes, frames, input, collisions.
    public static class Host
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static int touches;
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        public static bool quit;
        public static string loadedScene;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Load(string scene)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(scene, out Action build))
            {
                Debug.Log($"Level '{scene}' couldn't be loaded");
                return;
            }
            foreach (GameObject gameObject in objects.ToArray())
                Object.Destroy(gameObject);
            coroutines.Clear();
            loads.Clear();
            loadedScene = scene;
            build();
        }

        public static void Hold(KeyCode key) => keys.Add(key);
        public static void Touch() => touches = 1;

        public static void Collide(GameObject a, GameObject b)
        {
            Call(a, "OnCollisionEnter", new Collision { gameObject = b });
            Call(b, "OnCollisionEnter", new Collision { gameObject = a });
        }

        // One frame: a pending scene loads, Start once before a script's first Update, Update, coroutines, async loads.
        public static void Frame()
        {
            if (pendingScene != null)
                Load(pendingScene);
            // Every frame counts as one sixtieth of a second times timeScale; Unity measures the
            // real frame time.
            Time.deltaTime = Time.timeScale / 60f;
            List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (MonoBehaviour script in scripts.Where(s => !s.destroyed && !s.gameObject.destroyed))
                Call(script, "Update", null);
            foreach ((MonoBehaviour owner, IEnumerator routine) in coroutines.ToArray())
            {
                if (routine.Current is AsyncOperation operation && !operation.isDone)
                    continue;
                if (owner.gameObject.destroyed || !routine.MoveNext())
                    coroutines.Remove((owner, routine));
            }
            foreach (AsyncOperation operation in loads.ToArray())
            {
                // An async load reaches done after about ten frames, at 0.1 a frame, and then
                // loads through LoadLevel on the next Frame; Unity's progress follows the real
                // load.
                operation.progress = Math.Min(1f, operation.progress + 0.1f);
                if (operation.isDone)
                    Application.LoadLevel(operation.scene);
            }
            keys.Clear();
            touches = 0;
        }

        internal static bool Call(GameObject gameObject, string methodName, object value)
        {
            bool found = false;
            foreach (Component component in gameObject.components.ToArray())
                found |= Call(component, methodName, value);
            return found;
        }

        static bool Call(Component component, string methodName, object value)
        {
            (Type, string) key = (component.GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            return method != null;
        }
    }
}
