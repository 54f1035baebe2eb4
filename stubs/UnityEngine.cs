// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): only what the game's scripts call, and Host, the few calls of the
// program that plays Unity's part (run frames, click, tap, register scenes). Nothing is rendered:
// the screen is a blank buffer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BigGustave;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public enum HideFlags { None, DontSave }
    public enum TextureFormat { RGB24 }
    public class SerializeFieldAttribute : Attribute { }
    /// <summary>
    /// The type argument is ignored, so AddComponent never adds the required component; Unity adds
    /// it along with the one asked for.
    /// </summary>
    public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type type) { } }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }
    public struct Quaternion { public static Quaternion identity => new Quaternion(); }
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static Object FindObjectOfType(Type type) =>
            Host.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;

        /// <summary>
        /// Destruction happens at once and no OnDestroy is called; Unity delays it until after the
        /// current frame's update and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
                g.transform.SetParent(null);
                g.components.ForEach(c => c.destroyed = true);
                Host.All.Remove(g);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
        }

        // Copies the object's whole hierarchy; fields that point inside it point at the copies.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy((original as GameObject) ?? ((Component)original).gameObject, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
            // Rotation is ignored, and the copy keeps the original's name, where Unity adds
            // "(Clone)".
            copy.transform.position = position;
            return map[original];
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { m_Active = original.m_Active, hideFlags = original.hideFlags };
            RectTransform from = (RectTransform)original.transform, to = (RectTransform)copy.transform;
            map[original] = copy;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            foreach (Component c in original.components.Skip(1))
            {
                // Every field is copied shallowly, so events such as onClick are shared with the
                // original; Unity copies serialized fields by value.
                var clone = (Component)c.MemberwiseClone();
                // The copies' Awake waits for the next Host.Frame; Unity runs Awake of an active
                // copy inside Instantiate.
                if (clone is MonoBehaviour m) m.awake = m.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in from.children) Copy(child.gameObject, map).transform.SetParent(to);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object gets a RectTransform, which Copy relies on; Unity gives a new
            // GameObject a plain Transform.
            AddComponent<RectTransform>();
            Host.All.Add(this);
        }
        public Transform transform => (Transform)components[0];
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes; Unity also runs OnEnable or OnDisable, and on first activation
        /// Awake, which waits here for the next frame.
        /// </summary>
        public void SetActive(bool value) => m_Active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Host.All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        // Outside a scene load, Awake runs at once, as Unity does for a component added in play.
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && !SceneManager.loading && activeInHierarchy)
            {
                m.awake = true;
                Host.Call(m, "Awake");
            }
            return c;
        }
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position
        {
            // The world position is a plain sum of local positions; Unity also applies each
            // parent's scale and rotation.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            // localPosition is kept, so the world position moves with the new parent; Unity's
            // SetParent keeps the world position by default.
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;
    }

    // What the host does in Unity's place: the frame loop, input and the scenes it can load.
    public static class Host
    {
        public static readonly List<GameObject> All = new List<GameObject>();
        public static string scene;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool buttonUp, overUI;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        // Calls a method with no parameters of any access, looked up on the class, then its bases.
        public static void Call(Component c, string method)
        {
            if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(c.GetType(), method)] = m;
            }
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Each(Func<MonoBehaviour, bool> pick, string method)
        {
            foreach (MonoBehaviour m in All.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                if (m && m.gameObject.activeInHierarchy && pick(m)) Call(m, method);
        }

        // Input is handled after Start and before Update, as Unity's event system does.
        public static void Frame(Action input = null)
        {
            // Every frame lasts exactly 1/60 s; Unity's frame time follows the real frame rate.
            Time.unscaledDeltaTime = 1f / 60;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Each(m => !m.awake && (m.awake = true), "Awake");
            Each(m => !m.started && (m.started = true), "Start");
            input?.Invoke();
            Each(m => m.started, "Update");
            buttonUp = overUI = false;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        // Clicks the active control of that name; false when there is none.
        public static bool Click(string name)
        {
            GameObject control = GameObject.Find(name);
            if (control == null) return false;
            buttonUp = overUI = true;
            Frame(() =>
            {
                Toggle toggle = control.GetComponent<Toggle>();
                if (toggle) toggle.isOn = !toggle.isOn;
                else control.GetComponent<Button>()?.onClick.Invoke();
            });
            return true;
        }

        public static void Tap()
        {
            buttonUp = true;
            Frame();
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;
    }
    public static class Input
    {
        /// <summary>
        /// Any other button name gives false; Unity throws for a button not set up in its input
        /// settings.
        /// </summary>
        public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && Host.buttonUp;
    }
    public static class Screen
    {
        public static int width = 1600, height = 1000;
        internal static readonly byte[] pixels = new byte[width * height * 3];
    }
    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>
        /// Any active camera counts; Unity's Camera.main looks for an enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));
    }
    public class AudioClip : Object { }
    public class AudioSource : Component
    {
        public AudioClip clip, played;
        public void Play()
        {
            played = clip;
            Console.WriteLine("play " + clip?.name);
        }
    }
    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }
    public class Animator : Component
    {
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
    }

    public static class Application
    {
        public static void CaptureScreenshot(string filename)
        {
            var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            File.WriteAllBytes(filename, texture.EncodeToPNG());
        }
    }
    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly byte[] m_Pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new byte[width * height * 3];
        }
        // Copies the rect's whole pixels from the screen, row by row, to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = Math.Min((int)source.width, width - destX);
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                Array.Copy(Screen.pixels, (((int)source.y + y) * Screen.width + (int)source.x) * 3, m_Pixels, ((destY + y) * width + destX) * 3, w * 3);
        }
        // There is no GPU to upload to.
        public void Apply() { }
        public byte[] EncodeToPNG()
        {
            PngBuilder png = PngBuilder.Create(width, height, false);
            for (int i = 0; i < width * height; i++)
                png.SetPixel(m_Pixels[i * 3], m_Pixels[i * 3 + 1], m_Pixels[i * 3 + 2], i % width, i / width);
            var stream = new MemoryStream();
            png.Save(stream);
            return stream.ToArray();
        }
    }

    public class UnityEvent
    {
        Action m_Calls;
        public void AddListener(Action call) => m_Calls += call;
        public void Invoke() => m_Calls?.Invoke();
    }
    public class UnityEvent<T>
    {
        Action<T> m_Calls;
        public void AddListener(Action<T> call) => m_Calls += call;
        public void Invoke(T value) => m_Calls?.Invoke(value);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public float alpha = 1;
        // Nothing is drawn, so the fade ends at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }
    public class Text : Graphic { public string text; }
    public class Image : Graphic { }
    public class Selectable : Component { public Graphic targetGraphic; }
    public class Button : Selectable { public UnityEvent onClick = new UnityEvent(); }
    public class Toggle : Selectable
    {
        bool m_IsOn = true;
        public Graphic graphic;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
    public class Scrollbar : Component { public UnityEvent<float> onValueChanged = new UnityEvent<float>(); }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position; }
    public class EventSystem : Component
    {
        public static EventSystem current => (EventSystem)Object.FindObjectOfType(typeof(EventSystem));
        // True in a click's frame, false in a tap's.
        public bool IsPointerOverGameObject() => Host.overUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static bool loading;

        // Destroys all but the kept objects, then builds the scene the host registered.
        public static void LoadScene(string sceneName)
        {
            // An unknown name throws KeyNotFoundException, and the old objects go and the new ones
            // are built at once; Unity logs an error for an unknown scene and loads in the next
            // frame.
            Action build = Host.scenes[sceneName];
            foreach (GameObject g in Host.All.ToList())
                if (g && !g.root.kept && g.root.hideFlags != HideFlags.DontSave) Object.Destroy(g);
            loading = true;
            try { build(); }
            finally { loading = false; }
            Host.scene = sceneName;
        }
    }
}
