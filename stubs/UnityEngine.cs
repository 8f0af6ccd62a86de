// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not the
// engine, and it draws nothing. It holds the members that the game's scripts call, with just enough
// object lifecycle, coroutines, scaled time and physics messages for them to run, and the host-side
// Engine class through which the start builds scenes, runs frames and sends physics events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Here Destroy removes the object and its children at once and takes only GameObjects,
        /// throwing on a component. Unity delays destruction until after the current Update loop
        /// and can also destroy components.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Remove((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool removed;
        public readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !removed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh();
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Refresh();
            return component;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.CompareTag(tag));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public void StartCoroutine(string methodName) => Engine.Run(this, (IEnumerator)Engine.Send(this, methodName));
    }

    /// <summary>Position and rotation in world space; the parent only groups objects.</summary>
    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// Position is kept in world space and a parent's move does not carry its children, unlike
        /// Unity, where children follow their parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            this.parent = parent;
            // The previous parent keeps this child in its list, and a null parent throws here.
            // Unity detaches the child from its old parent and accepts null.
            parent.children.Add(this);
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Vector3 target)
        {
            var d = target - position;
            if (d.magnitude == 0) return;
            float yaw = MathF.Atan2(d.x, d.z) * 180 / MathF.PI, pitch = -MathF.Asin(d.y / d.magnitude) * 180 / MathF.PI;
            rotation = Quaternion.AngleAxis(yaw, new Vector3(0, 1, 0)) * Quaternion.AngleAxis(pitch, new Vector3(1, 0, 0));
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var a = axis.normalized;
            float s = MathF.Sin(angle * MathF.PI / 360);
            return new Quaternion(a.x * s, a.y * s, a.z * s, MathF.Cos(angle * MathF.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }

        public override string ToString() => FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})");
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    /// <summary>Kept in memory while the program runs.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program ends; Unity writes them to
        /// persistent storage.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// The address is printed, not opened.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class ReflectionProbe : Behaviour
    {
        public int resolution;
        public Vector3 size;
    }

    /// <summary>
    /// Host side: the start builds scenes through it, runs frames of Step seconds (scaled by
    /// Time.timeScale) and sends collisions and triggers.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static Action<string> BuildScene;
        public static string Scene;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static string next;
        static bool building;
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        /// <summary>Replaces every object with the named scene's, then wakes them.</summary>
        public static void Load(string name)
        {
            foreach (var o in objects) o.removed = true;
            objects.Clear();
            routines.Clear();
            RenderSettings.skybox = null;
            building = true;
            BuildScene(name);
            building = false;
            Scene = name;
            Console.WriteLine("scene loaded: " + name);
            Refresh();
        }

        /// <summary>Awake on an object's first activation, OnEnable on each activation.</summary>
        internal static void Refresh()
        {
            if (building) return;
            foreach (var c in Behaviours())
            {
                bool on = c.gameObject.activeInHierarchy;
                if (on && !c.awoken) { c.awoken = true; Send(c, "Awake"); }
                if (on && c.enabled && !c.live) { c.live = true; Send(c, "OnEnable"); }
                else if (!(on && c.enabled)) c.live = false;
            }
        }

        /// <summary>One frame: Start, Update, coroutines, rigidbodies, then a scene load asked for.</summary>
        public static void Frame()
        {
            float dt = Step * Time.timeScale;
            foreach (var c in Behaviours().Where(Live).Where(c => !c.started)) { c.started = true; Send(c, "Start"); }
            foreach (var c in Behaviours()) if (Live(c)) Send(c, "Update");
            foreach (var r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if ((r.wait -= dt) <= 1e-5f) Advance(r);
            }
            foreach (var body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()))
                if (body != null && !body.isKinematic) body.transform.position += body.velocity * dt;
            if (next != null) { var name = next; next = null; Load(name); }
        }

        /// <summary>
        /// A collision at relativeVelocity, or a trigger when it is null, between a and b for steps
        /// frames: Enter on the first, Stay on each, sent to both.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, int steps, Vector3? relativeVelocity)
        {
            string kind = relativeVelocity == null ? "Trigger" : "Collision";
            for (int i = 0; i < steps && a.activeInHierarchy && b.activeInHierarchy; i++)
            {
                foreach (var (to, from, sign) in new[] { (a, b, 1f), (b, a, -1f) })
                {
                    object with = relativeVelocity == null ? new Collider { gameObject = from } : new Collision { gameObject = from, relativeVelocity = relativeVelocity.Value * sign };
                    foreach (var c in to.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (i == 0) Send(c, "On" + kind + "Enter", with);
                        Send(c, "On" + kind + "Stay", with);
                    }
                }
                Frame();
            }
        }

        internal static object Send(MonoBehaviour c, string method, params object[] args)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m == null || m.GetParameters().Length != args.Length ? null : m.Invoke(c, args);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (r.body.MoveNext()) r.wait = (r.body.Current as WaitForSeconds)?.seconds ?? 0;
            else routines.Remove(r);
        }

        internal static void Remove(GameObject o)
        {
            o.removed = true;
            objects.Remove(o);
            o.transform.parent?.children.Remove(o.transform);
            foreach (Transform child in o.transform) Remove(child.gameObject);
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour c) => c.enabled && c.gameObject.activeInHierarchy;
    }
}

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load takes effect at the end of the frame in which it is asked for.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}
