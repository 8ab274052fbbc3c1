// Stand-in for the Unity 4 engine (UnityEngine) and its Android Java bridge: only what the game's scripts,
// the example and the tests call, and it really runs them. Rotation and scale take no part in positions;
// nothing is drawn and no sound is heard.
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Unlike Unity, only a GameObject can be copied here, since other objects fail the cast,
        /// and the copy keeps the original's name without Unity's (Clone) suffix.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original); }

        /// <summary>
        /// Unity also accepts a component and keeps its GameObject; here only a GameObject is
        /// accepted.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }

        /// <summary>The components of that type on active objects of the scene.</summary>
        public static Object[] FindObjectsOfType(Type type) { return Engine.Live().Where(type.IsInstanceOfType).ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool live, kept;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = Add(new Transform());
            live = !Host.building;
            if (live) Engine.scene.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool isKept { get { return kept || (transform.parent != null && transform.parent.gameObject.isKept); } }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        /// <summary>
        /// Activation here sends only Awake to components not yet awoken, while Unity would also
        /// send OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Add(new T());
            Engine.Awaken(this);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            component.id = ++Engine.ids;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal int id;
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public Animation animation { get { return gameObject.animation; } }
        public Renderer renderer { get { return gameObject.renderer; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                SetParent(value);
                position = world;
            }
        }

        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public int childCount { get { return children.Count; } }

        public void Rotate(Vector3 eulerAngles) { localEulerAngles += eulerAngles; }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
        /// <summary>
        /// Only direct children are searched by exact name, while Unity also accepts a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(child => child.name == name); }
        public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }

        internal void SetParent(Transform value)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = value;
            if (value != null) value.children.Add(this);
        }
    }

    public class Camera : Component
    {
        public static Camera main { get { return Engine.Live().OfType<Camera>().FirstOrDefault(); } }

        /// <summary>A plain projection: the screen spans as many units as the point lies ahead.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x / Screen.width - 0.5f) * p.z, (p.y / Screen.height - 0.5f) * p.z, p.z);
        }
    }

    /// <summary>
    /// No physics runs in this stub: velocity, angularVelocity and useGravity are stored but never
    /// move anything, unlike Unity.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity, angularVelocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class AnimationClip
    {
        public float length = 1;
    }

    public class Animation : Component
    {
        public AnimationClip clip = new AnimationClip();
        float end = -1;

        public bool isPlaying { get { return Time.time < end; } }
        public void Play() { end = Time.time + clip.length; }
        public void Stop() { end = -1; }
    }

    public class Material
    {
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;

        public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
    }

    public class Renderer : Component
    {
        Material _material;

        public Material material { get { return _material ?? (_material = new Material()); } }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Playing " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop() { isPlaying = false; }
        /// <summary>
        /// A null clip throws here when its name is read, where Unity logs an error and plays
        /// nothing.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { Debug.Log("Playing " + oneShot.name); }
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int seed { set { random = new System.Random(value); } }

        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// The float result never reaches max here, while Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> buttons = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    /// <summary>Kept in the file that Host.prefsFile names, read again when that setting changes.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string readFrom;

        static Dictionary<string, string> Values()
        {
            if (readFrom != Host.prefsFile)
            {
                readFrom = Host.prefsFile;
                values = new Dictionary<string, string>();
                if (File.Exists(readFrom))
                    foreach (string line in File.ReadAllLines(readFrom))
                        values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
            }
            return values;
        }

        /// <summary>
        /// Every set rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk only
        /// on Save or when the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Values()[key] = value;
            File.WriteAllLines(readFrom, values.Select(pair => pair.Key + "\t" + pair.Value));
        }

        public static int GetInt(string key)
        {
            string value;
            return Values().TryGetValue(key, out value) ? int.Parse(value) : 0;
        }

        public static string GetString(string key)
        {
            string value;
            return Values().TryGetValue(key, out value) ? value : "";
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values().Clear();
            File.Delete(readFrom);
        }
    }

    public enum RuntimePlatform { WindowsPlayer, Android }

    public enum SystemLanguage { English, Chinese }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Host.platform; } }
        public static SystemLanguage systemLanguage { get { return Host.language; } }
        public static string loadedLevelName { get; private set; }

        /// <summary>Destroys what DontDestroyOnLoad does not keep, builds the scene, awakens it, then tells the kept behaviours.</summary>
        public static void LoadLevel(string name)
        {
            Engine.scene.RemoveAll(delegate(GameObject go) { go.live = go.isKept; return !go.live; });
            List<MonoBehaviour> kept = Engine.Live().OfType<MonoBehaviour>().ToList();
            loadedLevelName = name;
            Engine.holding = true;
            Host.scenes[name]();
            Engine.holding = false;
            foreach (GameObject go in Engine.scene.ToArray()) Engine.Awaken(go);
            // OnLevelWasLoaded goes out without the level index that Unity passes as its argument.
            foreach (MonoBehaviour behaviour in kept) Engine.Send(behaviour, "OnLevelWasLoaded");
        }
    }

    public delegate void AndroidJavaRunnable();

    /// <summary>A plain stand-in for the device: every call is printed and answers nothing, but for the activity's.</summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            return Print<T>(fieldName, new object[0]);
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            else Print<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getPackageName") return (T)(object)Host.packageName;
            return Print<T>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args) { Print<object>(methodName, args); }

        public override string ToString() { return className; }

        T Print<T>(string member, object[] args)
        {
            Console.WriteLine(className + "." + member + "(" + string.Join(", ", args) + ")");
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>The player loop's inner parts: the scene's objects, messages, copies and triggers.</summary>
    static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static bool holding;
        internal static int ids;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<long> touching = new HashSet<long>();

        internal static IEnumerable<Component> Live()
        {
            return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToList();
        }

        internal static bool Running(Component c) { return c.gameObject.live && c.gameObject.activeInHierarchy; }

        /// <summary>Calls the message by name, public or private, where the behaviour has it.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            string key = c.GetType().FullName + "." + message;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        /// <summary>Awake, once, for the components of an active object of the scene and of its active children.</summary>
        internal static void Awaken(GameObject go)
        {
            if (holding || !go.live || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken) continue;
                c.awoken = true;
                if (c is MonoBehaviour) Send(c, "Awake");
            }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        /// <summary>Copies the hierarchy; references into it point at the copy, lists are copied.</summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = Clone(original, map);
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
            {
                for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c), mapped;
                        if (value != null && map.TryGetValue(value, out mapped)) field.SetValue(c, mapped);
                        else if (value is IList && !(value is Array))
                        {
                            IList list = (IList)Activator.CreateInstance(value.GetType());
                            foreach (object item in (IList)value) list.Add(item != null && map.TryGetValue(item, out mapped) ? mapped : item);
                            field.SetValue(c, list);
                        }
                    }
                }
            }
            Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(original.name);
            go.activeSelf = original.activeSelf;
            Transform from = original.transform, to = go.transform;
            to.localPosition = from.localPosition;
            to.localEulerAngles = from.localEulerAngles;
            to.localScale = from.localScale;
            map[original] = go;
            map[from] = to;
            foreach (Component c in original.components)
                if (c != from) map[c] = go.Add(c.Copy());
            foreach (Transform child in from.children) Clone(child.gameObject, map).transform.SetParent(to);
            return go;
        }

        /// <summary>OnTriggerEnter to both objects when two boxes begin to overlap, one a trigger, one with a Rigidbody.</summary>
        internal static void Triggers()
        {
            // Only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit, and boxes are
            // axis-aligned around the object's position, ignoring scale and collider centre,
            // unlike Unity.
            List<Collider> colliders = Live().OfType<Collider>().ToList();
            HashSet<long> now = new HashSet<long>();
            foreach (Collider a in colliders.Where(c => c.rigidbody != null).ToList())
            {
                foreach (Collider b in colliders)
                {
                    if (a == b || !Running(a) || !Running(b) || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    long key = Math.Min(a.id, b.id) * (long)int.MaxValue + Math.Max(a.id, b.id);
                    if (now.Add(key) && !touching.Contains(key))
                    {
                        Enter(a, b);
                        Enter(b, a);
                        if (!Running(a) || !Running(b)) now.Remove(key);
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnTriggerEnter", other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position, reach = (Size(a) + Size(b)) * 0.5f;
            return Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z;
        }

        static Vector3 Size(Collider c)
        {
            BoxCollider box = c as BoxCollider;
            return box != null ? box.size : Vector3.one;
        }
    }
}
