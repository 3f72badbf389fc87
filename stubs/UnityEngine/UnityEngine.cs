// A stand-in for the Unity engine: only the members that the game's scripts and its host (example/) call.
// No rendering and no physics engine; scenes are built in code by the host, which also runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -1 * b;
        public static Vector3 operator *(float f, Vector3 a) => new(f * a.x, f * a.y, f * a.z);
        public static Vector3 operator *(Vector3 a, float f) => f * a;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public Vector3 euler;
        public static Quaternion Euler(float x, float y, float z) => new() { euler = new(x, y, z) };
        public static Quaternion identity => default;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color operator +(Color p, Color q) => new(p.r + q.r, p.g + q.g, p.b + q.b, p.a + q.a);
        public static Color operator -(Color p, Color q) => new(p.r - q.r, p.g - q.g, p.b - q.b, p.a - q.a);
    }

    public class SerializeField : Attribute { }
    public enum CursorLockMode { Locked }
    public static class Cursor { public static bool visible; public static CursorLockMode lockState; }
    public static class Application { public static int targetFrameRate; }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    public static class Physics { public static Vector3 gravity = new(0, -9.81f, 0); }
    public static class Random { static readonly System.Random random = new(); public static int Range(int min, int max) => random.Next(min, max); }
    /// <summary>
    /// deltaTime is fixed at 0.02 here, unlike Unity, where it is the measured length of each
    /// frame.
    /// </summary>
    public static class Time { public static float deltaTime => 0.02f; internal static float now; }
    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<int> held = new(), down = new();
        /// <summary>
        /// Returns the set value with no smoothing, unlike Unity, which smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
    }

    public class Object { public string name; }
    public class Texture2D : Object { }
    public class Material : Object
    {
        public Dictionary<string, Texture2D> textures = new();
        public void SetTexture(string name, Texture2D texture) => textures[name] = texture;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new();
        internal List<Component> components = new();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

        /// <summary>
        /// The second parameter sets a parent here, unlike Unity's constructor, whose extra
        /// arguments are component types to add.
        /// </summary>
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.parent = parent?.transform;
            parent?.transform.children.Add(transform);
            all.Add(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Deactivating sends nothing here, unlike Unity, which calls OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Enable();
        }

        internal void Enable()
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Enable();
            foreach (var c in transform.children) if (c.gameObject.activeSelf) c.gameObject.Enable();
        }

        internal void Send(string message, Collider other)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Send(message, other);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new();
        Vector3 local;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        public Vector3 position
        {
            // Only the parent's position is added here. Unity also applies the parent's rotation
            // and scale.
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }
        public Vector3 localEulerAngles { get => rotation.euler; set => rotation.euler = value; }
        float pitch => rotation.euler.x * MathF.PI / 180;
        float yaw => rotation.euler.y * MathF.PI / 180;
        public Vector3 forward => new(MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
        public Vector3 right => new(MathF.Cos(yaw), 0, -MathF.Sin(yaw));
        public Transform GetChild(int index) => children[index];
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Rigidbody : Component { }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 size = Vector3.one;
        internal static HashSet<(Collider, Collider)> touching = new();

        bool Overlaps(Collider o)
        {
            var d = transform.position - o.transform.position;
            var s = 0.5f * (size + o.size);
            return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
        }

        internal static void Triggers()
        {
            var live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = (from a in live from t in live where t.isTrigger && a.gameObject != t.gameObject && a.Overlaps(t) select (a, t)).ToHashSet();
            foreach (var (a, t) in now.Except(touching)) a.gameObject.Send("OnTriggerEnter", t);
            foreach (var (a, t) in touching.Except(now)) a.gameObject.Send("OnTriggerExit", t);
            touching = now;
        }
    }

    public class CharacterController : Collider
    {
        public float floor;
        float fall;
        public bool isGrounded => transform.position.y <= floor;

        public void SimpleMove(Vector3 speed)
        {
            fall = isGrounded ? 0 : fall + Physics.gravity.y * Time.deltaTime;
            var p = transform.position + Time.deltaTime * new Vector3(speed.x, fall, speed.z);
            p.y = Math.Max(p.y, floor);
            transform.position = p;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        internal bool on => enabled && gameObject.activeInHierarchy;

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

        internal void Enable()
        {
            if (!awake) { awake = true; Send("Awake"); }
            if (enabled) Send("OnEnable");
        }

        /// <summary>
        /// Routines keep running here after their object is deactivated, unlike Unity, which stops
        /// them.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => SceneManager.Step(routine);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Color color; }
    public class Text : Component { public Color color; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new();
        public static string active;
        static string pending;
        static List<(IEnumerator routine, float due)> routines = new();

        public static void LoadScene(string name) => pending = name;

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0.01f)));
        }

        static void Each(string message)
        {
            foreach (var b in GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!b.on) continue;
                if (!b.started) { b.started = true; b.Send("Start"); }
                b.Send(message);
            }
        }

        // One frame of the engine's loop, run by the host.
        public static void Frame()
        {
            Each("FixedUpdate");
            Collider.Triggers();
            Each("Update");
            var due = routines.FindAll(r => r.due <= Time.now);
            routines.RemoveAll(r => r.due <= Time.now);
            foreach (var r in due) Step(r.routine);
            Time.now += Time.deltaTime;
            Input.held.ExceptWith(Input.down);
            Input.down.Clear();
            if (pending == null) return;
            GameObject.all.Clear();
            routines.Clear();
            Collider.touching.Clear();
            active = pending;
            pending = null;
            scenes[active]();
            foreach (var g in GameObject.all.ToList()) if (g.transform.parent == null && g.activeSelf) g.Enable();
        }
    }
}
