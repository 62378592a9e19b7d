// Stand-in for the Unity engine, which cannot run here: only the members that the scripts in src/
// call. Objects, components and scenes live in memory, and Unity's lifecycle (Awake, OnEnable,
// Start, LateUpdate, OnDisable, OnDestroy and coroutines) is played by Engine.PlayFrame, which the
// host calls once a frame. There is no renderer, no audio and no input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: plays one frame as Unity's player loop would.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void PlayFrame(float seconds)
        {
            Time.time += seconds;
            // Coroutines started during this frame resume on the next one.
            Coroutine[] waiting = coroutines.ToArray();
            // Only Start, coroutines and LateUpdate are played: no Update is sent, unlike Unity,
            // which calls Update every frame before LateUpdate.
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (Coroutine coroutine in waiting)
            {
                if (coroutines.Contains(coroutine) && Time.time >= coroutine.resumeAt)
                {
                    coroutine.Step();
                }
            }
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.live) behaviour.Send("LateUpdate");
            }
        }

        static Behaviour[] Behaviours()
        {
            return objects.SelectMany(o => o.components).OfType<Behaviour>().ToArray();
        }
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object is false and compares equal to null.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            // The object goes at once here, unlike Unity, which destroys it at the end of the
            // current frame.
            if (obj) obj.Destroyed();
        }

        internal virtual void Destroyed()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!value) Engine.coroutines.RemoveAll(c => c.owner.gameObject == this);
            foreach (Behaviour behaviour in components.OfType<Behaviour>().ToArray())
            {
                behaviour.Refresh();
            }
        }

        internal override void Destroyed()
        {
            base.Destroyed();
            foreach (Component component in components.ToArray())
            {
                component.Destroyed();
            }
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal override void Destroyed()
        {
            base.Destroyed();
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public class RectTransform : Transform
    {
    }

    public class CanvasRenderer : Component
    {
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, live;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Refresh();
            }
        }

        /// <summary>
        /// Sends Awake on the object's first activation, then OnEnable or OnDisable whenever the
        /// behaviour starts or stops running.
        /// </summary>
        internal void Refresh()
        {
            if (!awoken && !destroyed && gameObject.activeSelf)
            {
                awoken = true;
                Send("Awake");
            }
            bool running = !destroyed && isEnabled && gameObject.activeSelf;
            if (running != live)
            {
                live = running;
                Send(running ? "OnEnable" : "OnDisable");
            }
        }

        internal override void Destroyed()
        {
            base.Destroyed();
            Refresh();
            if (awoken) Send("OnDestroy");
        }

        // Unity finds these messages by name, private ones included.
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null)
            {
                // An exception thrown by a message reaches the host and ends the frame here,
                // unlike Unity, which logs it and goes on.
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; Engine.PlayFrame resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (!owner || !routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            // A WWW is done when its constructor returns, so only WaitForSeconds holds a routine back.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // A yielded Coroutine is not waited for here, and the routine resumes on the next
            // frame, unlike Unity, which waits for that coroutine to finish.
            resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; }
    }

    public class Time
    {
        public static float time { get; internal set; }
    }

    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public class Application
    {
        /// <summary>
        /// The host may set it, as the player settings would.
        /// </summary>
        public static string bundleIdentifier { get; set; } = "com.example.game";

        /// <summary>
        /// False: the scripts run as in a device build.
        /// </summary>
        public static bool isEditor
        {
            get { return false; }
        }

        /// <summary>
        /// There is no browser here, so the URL is written to the log.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    public class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class Screen
    {
        // A phone held upright, until the host sets another size.
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class SystemInfo
    {
        public static string deviceModel
        {
            // A fixed name here, unlike Unity, which reports the device's model.
            get { return "Android stand-in"; }
        }
    }

    /// <summary>
    /// Held in memory for the life of the process.
    /// </summary>
    public class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.TryGetValue(key, out object value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat
    {
        RGBA32
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is dropped here, unlike Unity, which keeps it in Sprite.pivot.
            return new Sprite { texture = texture, rect = rect };
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Scene files are not written, so the loaded scene is empty: every object that
        /// DontDestroyOnLoad did not keep is destroyed.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            // The load happens at once here, unlike Unity, where LoadScene takes effect on the
            // next frame.
            foreach (GameObject gameObject in Engine.objects.ToArray())
            {
                if (!gameObject.kept) Object.Destroy(gameObject);
            }
            active.name = sceneName;
            Debug.Log("LoadScene: " + sceneName);
        }
    }
}
