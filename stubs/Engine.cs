// Stand-in for the Unity engine services that src/ calls: Debug, PlayerPrefs (kept in a file),
// Application, QualitySettings, Camera, renderers, particles, audio, text assets, Animator (clip
// events sent as SendMessage) and the 2D box collider.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // Kept in a file: PLAYERPREFS_PATH, or the Path that the host sets (null keeps them in memory only).
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");

        public static string Path
        {
            get => path;
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (path != null && File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var p = line.Split('\t');
                        if (p.Length < 3) continue;
                        var text = string.Join("\t", p.Skip(2)).Replace("\\n", "\n").Replace("\\\\", "\\");
                        values[p[1]] = p[0] == "i" ? int.Parse(text) : p[0] == "f" ? float.Parse(text, System.Globalization.CultureInfo.InvariantCulture) : (object)text;
                    }
                return values;
            }
        }

        public static IReadOnlyDictionary<string, object> All => Values;

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which writes PlayerPrefs to disk
        /// only on Save or when the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            if (path == null) return;
            var dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllLines(path, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
                (kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString().Replace("\\", "\\\\").Replace("\n", "\\n"))));
        }
    }

    public static class Application
    {
        public static bool runInBackground { get; set; }
        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }
    }

    public static class QualitySettings
    {
        static int level = 5;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 in this stub, whereas Unity reports the current size of the game
        /// window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    // An orthographic camera: screen pixels map to world units around the camera's position.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// Always treats the camera as orthographic and ignores its rotation, unlike Unity, which
        /// applies the camera's real projection and orientation; with the fixed 1080-pixel height
        /// and orthographicSize 5, one pixel is 10/1080 world units, so the screen point (960, 540)
        /// maps to the camera's own x and y.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AsyncOperation { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        internal float rate = 10f;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public EmissionModule emission => new EmissionModule(this);
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem s) { system = s; }
            public float rateOverTime { get => system.rate; set => system.rate = value; }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() => isPlaying = false;
    }

    // Keeps its parameters; a trigger plays the clip that the host listed for it, whose events reach
    // the animator's own object as SendMessage at their times.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        readonly Dictionary<string, (float time, string function)[]> clips = new Dictionary<string, (float, string)[]>();

        public void AddClip(string trigger, params (float time, string function)[] events) => clips[trigger] = events;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name)
        {
            // The trigger stays true here, whereas Unity resets a trigger once a transition
            // consumes it.
            parameters[name] = true;
            if (clips.TryGetValue(name, out var events))
                foreach (var e in events)
                    Host.AddTimer(this, e.time, () => { if (gameObject.activeInHierarchy) gameObject.SendMessage(e.function); });
        }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Overlaps(Collider2D other) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public Vector2 offset;

        (Vector3 center, float w, float h) Box()
        {
            var s = transform.lossyScale;
            return (transform.TransformPoint(offset), Math.Abs(size.x * s.x), Math.Abs(size.y * s.y));
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (!(other is BoxCollider2D box)) return false;
            var (a, aw, ah) = Box();
            var (b, bw, bh) = box.Box();
            // Boxes are compared axis-aligned, ignoring rotation, unlike Unity's BoxCollider2D,
            // which turns with its transform.
            return Math.Abs(a.x - b.x) < (aw + bw) / 2 && Math.Abs(a.y - b.y) < (ah + bh) / 2;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.RequestScene(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.ActiveSceneIndex };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Clone(Func<Object, Object> remap);
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        // Listeners set in the inspector: a method of an object, with an optional argument; a copy made by
        // Instantiate points at the copied object.
        readonly List<(Object target, string method, object arg)> persistent = new List<(Object, string, object)>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void AddPersistentListener(Object target, string method, object arg = null) => persistent.Add((target, method, arg));

        public void Invoke()
        {
            foreach (var (target, method, arg) in persistent.ToList())
            {
                if (target == null) continue;
                var m = target.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                m.Invoke(target, arg == null ? null : new[] { System.Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
            }
            foreach (var l in listeners.ToList()) l();
        }

        internal override UnityEventBase Clone(Func<Object, Object> remap)
        {
            var e = new UnityEvent();
            e.listeners.AddRange(listeners);
            e.persistent.AddRange(persistent.Select(p => (remap(p.target), p.method, p.arg)));
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// Always present in this stub; in Unity current is null when the scene has no EventSystem.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        public bool IsPointerOverGameObject() => Host.PointerOverUI;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Slider : Selectable
    {
        float _value, _max = 1f;
        public float maxValue { get => _max; set { _max = value; this.value = _value; } }
        // Like Unity's slider, the value stays within its range.
        public float value { get => _value; set => _value = Mathf.Clamp(value, 0f, _max); }
    }
}

namespace UnityEngine.Experimental.U2D.Animation
{
    public class SpriteResolver : Behaviour
    {
        string category = "", label = "";
        public void SetCategoryAndLabel(string category, string label) { this.category = category; this.label = label; }
        public string GetLabel() => label;
        public bool ResolveSpriteToSpriteRenderer()
        {
            var r = GetComponent<SpriteRenderer>();
            if (r == null) return false;
            // Names a new sprite after the category and label instead of looking one up in a
            // sprite library as Unity's resolver does.
            r.sprite = new Sprite(category + "/" + label);
            return true;
        }
    }
}
