// Stand-in for the UnityEngine game engine, which is not on these machines and is not rebuilt: the
// members that the scripts call, and a small runtime in simulated game time (Engine: scenes, frames,
// engine messages, coroutines, Invoke, Destroy, Instantiate, 2D cells), PlayerPrefs kept in a text
// file. Nothing is drawn: what the scripts ask of it is kept on the objects and shown by the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;
        public virtual string name { get => ownName; set => ownName = value; }

        // As in the engine, a destroyed object compares equal to null.
        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object obj) { if (Alive(obj)) Engine.destroyQueue.Add(obj); }
        public static Object Instantiate(Object original) => Engine.Copy(original);
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = (target as GameObject)?.transform ?? (target as Component)?.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => Alive(this) && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value && !Engine.loading) Engine.AwakeTree(this);
        }

        public T GetComponent<T>() => components.Where(Alive).OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    t.localPosition = transform.localPosition;
                    t.parent = transform.parent;
                    foreach (var child in transform.children.ToList()) child.parent = t;
                    transform.parent = null;
                    components.Remove(transform);
                }
                transform = t;
            }
            components.Add(c);
            if (!Engine.loading && activeInHierarchy) Engine.AwakeTree(this);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            // Position here is only the sum of local offsets up the parent chain; Unity also
            // applies each parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent
        {
            get => parentTransform;
            // Setting parent keeps localPosition, so the world position moves with the new parent:
            // local (1, 0, 0) under a parent at (5, 0, 0) lands at (6, 0, 0). Unity's parent
            // setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        internal Rect size;
        /// <summary>
        /// rect returns the stored size as it was set, unlike Unity, which computes it from
        /// anchors, offsets and the parent's rect.
        /// </summary>
        public Rect rect => size;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopAllCoroutines() { foreach (var r in Engine.routines.Where(r => ReferenceEquals(r.owner, this))) r.done = true; }
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Later { owner = this, method = methodName, at = Engine.time + time });
        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// RequireComponent ignores its type in this stub, so AddComponent adds nothing else, while
    /// Unity adds the required component when the script is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName, int order) { } }
    public class ExecuteInEditMode : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float width, height;
        internal Rect(float width, float height) { this.width = width; this.height = height; }
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
        /// <summary>
        /// Unity's float Range includes max; NextDouble stays below 1, so this stub never returns
        /// max exactly.
        /// </summary>
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Animator : Behaviour
    {
        internal string state = "";
        internal readonly List<string> triggers = new List<string>();
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName) => state = stateName;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioSource : Behaviour
    {
        internal readonly List<AudioClip> played = new List<AudioClip>();
        internal bool playing;
        public AudioClip clip;
        public float pitch = 1f;
        public void Play() { played.Add(clip); playing = true; }
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Stop() => playing = false;
    }

    public class ParticleSystem : Component
    {
        internal double stopAt;
        public bool isPlaying => Engine.time < stopAt;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal (int, int) Cell => CellOf(transform.position);
        internal static (int, int) CellOf(Vector2 p) => (Convert.ToInt32(p.x), Convert.ToInt32(p.y));
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        // Cells are whole: the cast finds a blocking collider that stands on the end cell.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end)
        {
            // The end point is rounded to a whole cell with Convert.ToInt32, which rounds halves
            // to even (2.5 gives 2, 3.5 gives 4), and triggers are skipped; Unity tests the whole
            // segment and, by default, reports triggers too.
            var cell = Collider2D.CellOf(end);
            var hit = Engine.Colliders().FirstOrDefault(c => !c.isTrigger && c.Cell == cell);
            return new RaycastHit2D { transform = hit?.transform };
        }
    }

    public enum SystemLanguage { English, French, Italian, Portuguese, Russian, Spanish }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only the first two letters of the LANG environment variable count, so
                // "fr_FR.UTF-8" gives French and an unset or unknown value gives English; Unity
                // asks the operating system instead.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                string code = lang.Length >= 2 ? lang.Substring(0, 2) : lang;
                switch (code)
                {
                    case "es": return SystemLanguage.Spanish;
                    case "fr": return SystemLanguage.French;
                    case "pt": return SystemLanguage.Portuguese;
                    case "it": return SystemLanguage.Italian;
                    case "ru": return SystemLanguage.Russian;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static void LoadLevel(string name) => Engine.nextScene = name;
        public static void OpenURL(string url) => Engine.Log("open URL " + url);
        public static void Quit() => Engine.Quit();
    }

    /// <summary>PlayerPrefs kept in a plain text file, one "key TAB type TAB value" line each.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string file = "playerprefs.txt";

        internal static string path { get => file; set { file = value; values = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(file)) return values;
                foreach (var line in File.ReadAllLines(file))
                {
                    var part = line.Split('\t');
                    if (part.Length < 3) continue;
                    string text = part[2].Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\");
                    values[part[0]] = part[1] == "int" ? int.Parse(text) : part[1] == "float" ? float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : (object)text;
                }
                return values;
            }
        }

        static void Write()
        {
            File.WriteAllLines(file, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
                + Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t")));
        }

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        /// <summary>
        /// Every Set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Write(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
    }
}
