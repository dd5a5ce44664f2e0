// Stand-in for the Unity engine (UnityEngine), which does not run here: only the members the game's
// scripts call, with Unity's lifecycle (Awake, OnEnable, Start, Update, OnDisable) and one call of
// its own, Engine.Frame, with which the host runs a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original) { return Instantiate(original, null); }

        // Clones a GameObject with its children and components; references inside the copied
        // hierarchy point at the copies. The clone is active (the host keeps prefabs inactive).
        public static Object Instantiate(Object original, Transform parent)
        {
            var copies = new Dictionary<object, object>();
            // Only GameObjects can be cloned here; a Component argument throws
            // InvalidCastException, whereas Unity clones its object and returns the copied
            // component.
            GameObject clone = ((GameObject)original).Clone(copies);
            clone.name = original.name + "(Clone)";
            clone.SetActive(false);
            foreach (Component copy in copies.Values.OfType<Component>())
            {
                for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(copy);
                        if (value != null && copies.ContainsKey(value)) f.SetValue(copy, copies[value]);
                    }
                }
            }
            clone.transform.SetParent(parent);
            clone.SetActive(true);
            return clone;
        }

        /// <summary>
        /// Removal is immediate here and takes only GameObjects, while Unity defers destruction to
        /// the end of the frame and can destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) { ((GameObject)obj).Remove(); }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }
    }
#pragma warning restore 660, 661

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Matches the exact name only; Unity also accepts a path with '/' separators.
        /// </summary>
        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) component.Enable();
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Propagate(value);
        }

        void Propagate(bool on)
        {
            foreach (Component c in components.ToList())
            {
                if (on) c.Enable(); else c.Disable();
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.active) child.gameObject.Propagate(on);
            }
        }

        // Calls that method, private too, on every component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // With no receiver nothing happens, whereas Unity by default logs an error.
            foreach (Component c in components.ToList()) c.Call(methodName, value == null ? new object[0] : new[] { value });
        }

        internal GameObject Clone(Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(name) { active = active, tag = tag };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component c in components.Skip(1))
            {
                Component cc = c.Copy();
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copies).transform.SetParent(copy.transform);
            return copy;
        }

        internal void Remove()
        {
            SetActive(false);
            transform.SetParent(null);
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual void Enable() { }
        internal virtual void Disable() { }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }

        internal void Call(string method, object[] args)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, isEnabled;

        internal override Component Copy()
        {
            Behaviour copy = (Behaviour)base.Copy();
            copy.awoken = copy.started = copy.isEnabled = false;
            return copy;
        }

        internal override void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake", new object[0]);
            }
            if (destroyed || isEnabled) return;
            isEnabled = true;
            Call("OnEnable", new object[0]);
        }

        internal override void Disable()
        {
            if (!isEnabled) return;
            isEnabled = false;
            Call("OnDisable", new object[0]);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Keeps the local position, as Unity's SetParent does only with worldPositionStays false;
        /// its default keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        /// <summary>
        /// Adds parent offsets only, ignoring rotation and scale, which Unity's world position
        /// applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            float toDegrees = (float)(180 / Math.PI);
            localEulerAngles = new Vector3((float)-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees, (float)Math.Atan2(d.x, d.z) * toDegrees, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Debug
    {
        // What was logged, in order: the host prints it, a test may read it.
        public static List<string> messages = new List<string>();

        public static void Log(object message)
        {
            messages.Add("" + message);
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only, so nothing outlives the process, unlike Unity's PlayerPrefs which
        /// persist on disk.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return prefs.ContainsKey(key) ? (int)prefs[key] : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return prefs.ContainsKey(key) ? (string)prefs[key] : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Resources
    {
        // The asset table: what the host registered under each path.
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return assets.ContainsKey(path) ? assets[path] : null; }
    }

    public static class Random
    {
        public static System.Random source = new System.Random();

        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    public static class Input
    {
        // Set by the host; a frame clears the one-frame presses and releases.
        public static Vector3 mousePosition;
        public static bool held, pressed, released;

        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return pressed; }
        public static bool GetMouseButtonUp(int button) { return released; }
    }

    public class Camera : Behaviour
    {
        public const float unitsPerPixel = 0.01f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            get { return GameObject.all.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // A fixed 0.01 units per pixel from the camera's position, ignoring projection and
            // rotation that Unity's ScreenToWorldPoint applies.
            return transform.position + new Vector3(position.x * unitsPerPixel, position.y * unitsPerPixel, position.z);
        }
    }

    public class Collider : Component { }

    public struct RaycastHit { }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // isPlaying stays true from here on, since nothing ends a clip, unlike Unity where it
            // turns false when playback stops.
            isPlaying = true;
            Debug.Log("Audio " + gameObject.name + " plays");
        }
    }

    public static class Engine
    {
        public const float frameTime = 0.02f;

        // One frame: Start once for behaviours not yet started, then Update.
        public static void Frame()
        {
            // A fixed 0.02 seconds scaled by timeScale, where Unity measures each frame's real
            // time.
            Time.deltaTime = frameTime * Time.timeScale;
            List<Behaviour> live = GameObject.all.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.isEnabled).ToList();
            foreach (Behaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start", new object[0]);
            }
            foreach (Behaviour b in live.Where(b => b.isEnabled)) b.Call("Update", new object[0]);
            Input.pressed = Input.released = false;
        }

        // Unloads the scene: every root object but those kept by DontDestroyOnLoad.
        public static void ClearScene()
        {
            foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList()) g.Remove();
        }
    }
}
