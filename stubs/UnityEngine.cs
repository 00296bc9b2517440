// Stand-in for the Unity engine (namespace UnityEngine): the object tree, the script messages, the
// game clock, the scene loads, PlayerPrefs, input and 2D hit tests, with only the members that the
// game's scripts and its host call. Nothing is drawn and no sound plays; the host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || IsNull(a) && IsNull(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// A deep copy of the object, its children and components, named "NAME(Clone)"; references
        /// inside the copied tree point at the copies, and arrays and lists are copied.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here; passing a component makes the cast null and
            // throws, while Unity copies the component's object and returns the copied component.
            GameObject copy = CopyTree(original as GameObject, map);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
            copy.name = original.name + "(Clone)";
            // The copy's world position is the original's local position. For a child that differs
            // from Unity, which keeps the original's world position.
            copy.transform.SetParent(null);
            Engine.Activate(copy);
            return copy as T;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = GameObject.Asset(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            map[original] = copy;
            foreach (Component c in original.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour m) m.awoken = m.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
            if (value is Array a) return a.Clone();
            if (value is IList list) return Activator.CreateInstance(value.GetType(), list);
            return value;
        }

        /// <summary>
        /// Takes only GameObjects and calls no OnDisable or OnDestroy; Unity also destroys single
        /// components and sends both messages.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            var go = (GameObject)obj;
            go.transform.SetParent(null, false);
            Engine.roots.Remove(go.transform);
            go.MarkDestroyed();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // The cast throws for a component, while Unity keeps a component's object. Only a root
            // is kept, because LoadNow checks the roots alone.
            Engine.kept.Add(((GameObject)target).transform);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>A new object at the top of the open scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.roots.Add(transform);
        }

        /// <summary>An object kept out of the scene, as a prefab is: it gets no messages and
        /// GameObject.Find does not see it.</summary>
        public static GameObject Asset(string name)
        {
            var asset = new GameObject(name);
            Engine.roots.Remove(asset.transform);
            return asset;
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable, unlike Unity.
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Engine.Activate(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour m && Engine.IsLive(this)) Engine.Enable(m);
            return component;
        }

        /// <summary>The first active object of the scene with that name, else null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            // Positions only add up; rotation and scale, which Unity applies, do not exist here.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Siblings().Remove(this);
            parentTransform = newParent;
            Siblings().Add(this);
            if (worldPositionStays) position = world;
        }

        List<Transform> Siblings() { return parent == null ? Engine.roots : parent.children; }

        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return Siblings().IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings();
            siblings.Remove(this);
            siblings.Insert(Math.Min(Math.Max(index, 0), siblings.Count), this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddTimer(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddTimer(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }

        /// <summary>Runs the named method up to its first yield now, then one step a frame.</summary>
        public void StartCoroutine(string methodName, object value)
        {
            // Whatever a step yields is ignored, so each yield waits exactly one frame; Unity
            // honours waits such as WaitForSeconds.
            var routine = (IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new[] { value });
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// The player loop that Unity runs: the host registers the scenes and calls Frame once a frame.
    /// </summary>
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public float at, repeat; }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly HashSet<Transform> kept = new HashSet<Transform>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int pendingScene = -1;
        static AsyncOperation pendingLoad;
        static bool building;

        public static float time { get; private set; }
        public static string sceneName { get; private set; }

        /// <summary>Adds a scene under the next build index.</summary>
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        /// <summary>Forgets every object, timer, coroutine and scene, as a new start of the player does.</summary>
        public static void Reset()
        {
            roots.Clear(); kept.Clear(); timers.Clear(); coroutines.Clear(); scenes.Clear();
            pendingScene = -1; time = 0; sceneName = null;
        }

        internal static AsyncOperation Load(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= scenes.Count) throw new ArgumentException("Scene couldn't be loaded: it is not in the build");
            pendingScene = buildIndex;
            return pendingLoad = new AsyncOperation();
        }

        internal static AsyncOperation Load(string name)
        {
            return Load(scenes.FindIndex(s => s.name == name));
        }

        /// <summary>One frame: Start then Update on every live script, the due Invokes, one step of
        /// each coroutine, and a scene load asked for during the frame.</summary>
        public static void Frame(float deltaTime)
        {
            foreach (MonoBehaviour b in LiveBehaviours().ToList())
            {
                if (!IsLive(b.gameObject)) continue;
                if (!b.started) { b.started = true; Call(b, "Start"); }
                Call(b, "Update");
            }
            time += deltaTime;
            foreach (Timer t in timers.Where(t => t.at <= time).ToList())
            {
                if (!timers.Contains(t)) continue;
                if (t.repeat < 0) timers.Remove(t); else t.at += t.repeat;
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            foreach (var c in coroutines.ToList())
                if (c.owner.destroyed || !Guard(() => c.routine.MoveNext())) coroutines.Remove(c);
            timers.RemoveAll(t => t.owner.destroyed);
            if (pendingScene >= 0) LoadNow();
        }

        static void LoadNow()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (Transform root in roots.ToList())
                if (!kept.Contains(root)) Object.DestroyImmediate(root.gameObject);
            building = true;
            sceneName = scenes[index].name;
            try { scenes[index].build(); } finally { building = false; }
            foreach (MonoBehaviour b in LiveBehaviours().Where(b => !b.awoken).ToList()) Enable(b);
            pendingLoad.isDone = true;
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, at = time + delay, repeat = repeat });
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<Transform>(Enumerable.Reverse(roots));
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
            }
        }

        /// <summary>Every component of type T on the active objects of the scene, in tree order.</summary>
        public static IEnumerable<T> Live<T>()
        {
            return SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours() { return Live<MonoBehaviour>(); }

        internal static bool IsLive(GameObject go)
        {
            if (building || go.destroyed || !go.activeInHierarchy) return false;
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return roots.Contains(t);
        }

        /// <summary>Awake (once) and OnEnable on the scripts of an object that has come alive.</summary>
        internal static void Activate(GameObject go)
        {
            if (!IsLive(go)) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Enable(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            Call(b, "OnEnable");
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = null;
            for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) Guard(() => m.Invoke(b, null));
        }

        /// <summary>Runs a piece of script; an exception is printed and the game goes on, as in Unity.</summary>
        public static bool Guard(Func<object> script)
        {
            try { return script() is bool result ? result : true; }
            catch (Exception e)
            {
                Debug.Log((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
                return false;
            }
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>Saved ints, kept in a file in the folder the game is started from.</summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        public static string path { get { return file; } set { file = value; values = null; } }

        static Dictionary<string, int> Values
        {
            get
            {
                return values ??= File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }
        /// <summary>
        /// Each SetInt writes the file at once, where Unity writes on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Touches, mouse and keys of this frame, fed by the host.</summary>
    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public class Camera : Component
    {
        public float aspect;
        /// <summary>
        /// The first live Camera in tree order is returned; Unity looks for the camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(); } }

        /// <summary>Screen units are world units here.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public abstract class Collider2D : Component
    {
        internal abstract bool OverlapPoint(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool OverlapPoint(Vector2 point) { return (point - (Vector2)transform.position).magnitude <= radius; }
    }

    public class EdgeCollider2D : Collider2D
    {
        /// <summary>The line's corners, relative to the object's position.</summary>
        public Vector2[] points = new Vector2[0];
        public float edgeRadius;

        internal override bool OverlapPoint(Vector2 point)
        {
            Vector2 origin = transform.position;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                Vector2 a = origin + points[i], ab = points[i + 1] - points[i];
                float t = ab.sqrMagnitude == 0 ? 0 : Mathf.Clamp01(Vector2.Dot(point - a, ab) / ab.sqrMagnitude);
                if ((a + ab * t - point).magnitude <= edgeRadius) return true;
            }
            return false;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point) { return Engine.Live<Collider2D>().Where(c => c.OverlapPoint(point)).ToArray(); }
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPointAll(point).FirstOrDefault(); }
    }

    public class LineRenderer : Component
    {
        public Material material;
        Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>There is no sound device here: Play plays nothing.</summary>
    public class AudioSource : Component
    {
        public void Play() { }
    }

    public class Animator : Component { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>A prefab file under the Resources folder comes back as a blank placeholder.</summary>
        public static T Load<T>(string path) where T : Object
        {
            bool found = File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"));
            return found ? GameObject.Asset(path) as T : null;
        }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width, height, sleepTimeout;
        public static ScreenOrientation orientation;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static event Action quitting;
        /// <summary>
        /// Only raises the event, and the frames go on until the host stops; in Unity the player
        /// then exits.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
    }
}
