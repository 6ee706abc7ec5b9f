// Stand-in for the Unity engine: only the members the scripts, example/ and the tests call. No
// physics and no rendering: the host (example/) moves objects and sends the trigger and collision
// messages itself. Coroutines run to their end at once; their waits are not kept.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // A new, empty object named after the original; components are not copied.
        public static Object Instantiate(Object original)
        {
            // Children are not copied either, and the copy is active even when the original is
            // inactive, whereas Unity copies the whole object with its active state.
            return new GameObject(original.name + "(Clone)");
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                foreach (Component component in components)
                {
                    if (component.awoken && component is Behaviour behaviour && behaviour.enabled)
                    {
                        // Unity also wakes a component when its object is first activated; here
                        // Awake still waits for the next RunFrame.
                        component.Send(value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components)
            {
                component.Send(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return scene.Find(gameObject => gameObject.activeInHierarchy && gameObject.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.FindAll(gameObject => gameObject.activeInHierarchy && gameObject.tag == tag).ToArray();
        }
    }

    // The engine's part that the host calls: a frame over the active objects, and a new scene.
    public static class Engine
    {
        public static void RunFrame()
        {
            List<Component> components = new List<Component>();
            foreach (GameObject gameObject in GameObject.scene.FindAll(gameObject => gameObject.activeInHierarchy))
            {
                components.AddRange(gameObject.components);
            }
            foreach (Component component in components.FindAll(component => !component.awoken))
            {
                component.awoken = true;
                component.Send("Awake");
                if (component is Behaviour behaviour && behaviour.enabled)
                {
                    component.Send("OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in components.FindAll(component => !component.started && component is MonoBehaviour))
            {
                behaviour.started = true;
                // Start is sent here even to disabled scripts, whereas Unity delays Start until a
                // script is first enabled.
                if (behaviour.Send("Start") is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            foreach (Behaviour behaviour in components.FindAll(component => component is Behaviour behaviour && behaviour.enabled))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Send("Update");
                }
            }
            Input.keyUp = KeyCode.None;
        }

        public static void ClearScene()
        {
            // No OnDisable or OnDestroy is sent, unlike Unity's scene unload.
            GameObject.scene.Clear();
        }
    }

    public class Component : Object
    {
        internal bool awoken = false;
        internal bool started = false;

        public GameObject gameObject;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public AudioSource audio
        {
            get { return gameObject.GetComponent<AudioSource>(); }
        }

        public Renderer renderer
        {
            get { return gameObject.GetComponent<Renderer>(); }
        }

        // Calls a message method by name, private or not, as the engine does.
        internal object Send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return null;
            }
            return method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator inner)
                {
                    StartCoroutine(inner);
                }
            }
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform = null;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        // A new parent keeps the world position, as the engine's does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static readonly Vector3 zero = new Vector3(0, 0, 0);
        public static readonly Vector3 one = new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    // Saved values, kept in memory while the process runs.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is int saved ? saved : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out object value) && value is float saved ? saved : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public enum SystemLanguage
    {
        English
    }

    // Records the scene and address asked for; the host loads the scene.
    public static class Application
    {
        public static string loadedLevelName = "";
        public static string openedURL = null;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath = System.IO.Path.GetTempPath();

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
        }

        public static void Quit()
        {
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // With no object tagged MainCamera this throws, whereas Unity's Camera.main returns
            // null.
            get { return GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>(); }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute = false;
        public bool isPlaying = false;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The value is ignored, unlike Unity, which sets the animator parameter.
        /// </summary>
        public void SetFloat(string name, float value)
        {
        }
    }

    public class Renderer : Behaviour
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Collider : Component
    {
        public bool isTrigger = false;
        public Rigidbody attachedRigidbody = null;
    }

    public class WheelCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Resources
    {
        // No assets here: a blank placeholder named after the path's last part.
        public static Object Load(string path)
        {
            GameObject placeholder = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            placeholder.activeSelf = false;
            return placeholder;
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        // The key that went up this frame, as the host says.
        public static KeyCode keyUp = KeyCode.None;

        public static bool GetKeyUp(KeyCode key)
        {
            return key == keyUp;
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class WWW
    {
        public byte[] bytes;

        public WWW(string url)
        {
            // Reads a local file at once and in full; Unity's WWW fetches the address in the
            // background and supports more than files.
            bytes = System.IO.File.ReadAllBytes(new System.Uri(url).LocalPath);
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, where Unity vibrates the handheld device.
        /// </summary>
        public static void Vibrate()
        {
        }
    }
}

namespace UnityEngine.UI
{
}
