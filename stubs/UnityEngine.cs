// Stand-in for the Unity engine (not the engine): the members that src/ calls, doing the same
// work in plain code, and Engine, through which a host builds scenes, runs frames and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool gone;

        // A destroyed or missing object reads as false.
        public static implicit operator bool(Object o) => o is not null && !o.gone;

        public static void Destroy(Object obj)
        {
            // Destroy on a component does nothing in this stub, unlike Unity, which removes that
            // component from its object.
            if (obj is GameObject g) Engine.doomed.Add(g);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject g) g.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal bool kept;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // The new script's Awake and Start run on the next Frame in this stub, whereas Unity
            // calls Awake at once when the component is added to an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;

        // Calls the named method, public or private, on each script of this object.
        public void SendMessage(string methodName) => Engine.Send(gameObject, methodName);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;

        // A child keeps its offset from its parent.
        public Transform parent
        {
            get => parentTransform;
            set { var world = position; parentTransform = value; position = world; }
        }

        public Vector3 position
        {
            get => parentTransform != null ? parentTransform.position + localPosition : localPosition;
            set => localPosition = parentTransform != null ? value - parentTransform.position : value;
        }

        /// <summary>
        /// Always the world axes, ignoring rotation, unlike Unity, where these follow the
        /// transform's rotation.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
        public Vector3 up => new Vector3(0, 1, 0);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public float magnitude => MathF.Sqrt(x * x + y * y);

        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Clamp(float value, float min, float max) => MathF.Max(min, MathF.Min(max, value));
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step set by the target frame rate, or 1/60 s when it is unset, not the measured
        /// time of the frame as in Unity.
        /// </summary>
        public static float deltaTime => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60;
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Stored only; it has no effect on frames in this stub, unlike Unity.
        /// </summary>
        public static int vSyncCount;
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The first Camera of any tag, unlike Unity, which looks for a camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public enum KeyCode { Space, R, T, Escape, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new(), down = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Only "Horizontal" from the arrow keys; any other axis gives 0 here, while Unity throws
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) =>
            axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
    }

    // Kept in a file in the working folder, so that values survive a restart.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new();

        public static float GetFloat(string key) =>
            Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0;

        public static int GetInt(string key) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// The host's side of the engine: a builder for each scene index, frames and keys.
    /// </summary>
    public static class Engine
    {
        internal const float FixedStep = 0.02f;
        public static readonly Dictionary<int, Action> Scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly HashSet<GameObject> doomed = new();
        internal static int scene;
        internal static int? next;
        static readonly List<(KeyCode key, bool down)> keys = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new();
        static double time, fixedTime;

        public static IReadOnlyList<GameObject> Objects => objects;

        // A key goes down or comes up from the next frame on.
        public static void Down(KeyCode key) => keys.Add((key, true));
        public static void Up(KeyCode key) => keys.Add((key, false));

        public static void Frame()
        {
            Input.down.Clear();
            foreach (var (key, down) in keys)
            {
                if (!down) Input.held.Remove(key);
                else if (Input.held.Add(key)) Input.down.Add(key);
            }
            keys.Clear();

            var fresh = Scripts().Where(s => !s.started).ToList();
            fresh.ForEach(script => Call(script, "Awake"));
            foreach (var script in fresh)
            {
                script.started = true;
                Call(script, "Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= FixedStep - 1e-6; fixedTime -= FixedStep)
            {
                foreach (var script in Scripts()) Call(script, "FixedUpdate");
                Physics2D.Step();
            }
            foreach (var script in Scripts()) Call(script, "Update");

            time += Time.deltaTime;
            foreach (var r in routines.ToList())
            {
                if (r.owner && time < r.at) continue;
                routines.Remove(r);
                if (r.owner) Resume(r.owner, r.routine);
            }

            // The end of the frame: destroyed objects go, then a loaded scene replaces all but those kept.
            if (next != null) doomed.UnionWith(objects.Where(g => !g.kept));
            foreach (var g in doomed)
            {
                g.gone = true;
                g.components.ForEach(c => c.gone = true);
                objects.Remove(g);
            }
            doomed.Clear();
            if (next is int index)
            {
                next = null;
                scene = index;
                Scenes[index]();
            }
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        internal static void Send(GameObject target, string method, params object[] args)
        {
            foreach (var script in target.GetComponents<MonoBehaviour>()) Call(script, method, args);
        }

        // As in the engine, an exception in one script's call is printed and the frame goes on.
        static void Call(MonoBehaviour script, string method, params object[] args)
        {
            try
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // A load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };

        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;

        /// <summary>
        /// Returns nothing and loads at the end of the frame like LoadScene, unlike Unity, which
        /// returns an AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);
    }
}
