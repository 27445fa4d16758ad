// Stand-in for the Unity player loop: scenes, object lifecycle (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy), Instantiate/Destroy, coroutines, Invoke, 2D trigger messages, Time and Input.
// The host program (play/ or a test) registers scene layouts and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool held, down, up;
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        /// <summary>
        /// Only the left button (0) ever reads as pressed here, unlike Unity, which also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
    }

    public static class Host
    {
        public static float FrameTime = 0.02f;
        public static bool QuitRequested;
        public static bool PointerOverUI;
        public static readonly List<Exception> Exceptions = new List<Exception>();

        static readonly List<GameObject> live = new List<GameObject>();
        public static IReadOnlyList<GameObject> Live => live;

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        public static int ActiveSceneIndex { get; private set; } = -1;
        public static string ActiveSceneName { get; private set; } = "";
        static int? pendingScene;
        static bool loading;

        class Timer { public float due; public Object owner; public Action action; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly List<Action> inputQueue = new List<Action>();
        static readonly List<Action> nextFrame = new List<Action>();

        // ---- scenes ----
        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

        internal static void RequestScene(int index) => pendingScene = index;
        internal static void RequestScene(string name)
        {
            foreach (var s in scenes)
                if (s.Value.name == name) { pendingScene = s.Key; return; }
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static void LoadScene(int index)
        {
            foreach (var g in live.ToList())
                if (g.transform.parent == null && !g._dontDestroy) DestroyNow(g);
            ActiveSceneIndex = index;
            ActiveSceneName = scenes[index].name;
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            foreach (var g in live.ToList())
                if (g.transform.parent == null && g.activeInHierarchy) Activate(g);
        }

        // Takes a layout object out of the scene: a prefab, which only Instantiate brings to life.
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (var g in Subtree(go)) { g._asset = true; live.Remove(g); }
            return go;
        }

        // Clears every object, timer and input, for a fresh start (tests).
        public static void Reset()
        {
            foreach (var g in live.ToList()) MarkDestroyed(g);
            live.Clear(); timers.Clear(); coroutines.Clear(); pendingDestroy.Clear(); touching.Clear(); inputQueue.Clear(); nextFrame.Clear();
            pendingScene = null; ActiveSceneIndex = -1; ActiveSceneName = "";
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0f; Time.frameCount = 0; Time.timeScale = 1f;
            Input.held = Input.down = Input.up = false; Input.keysDown.Clear(); Input.mousePosition = Vector3.zero;
            PointerOverUI = false; QuitRequested = false; Exceptions.Clear();
        }

        // ---- input, applied at the start of the next frame ----
        public static void MoveMouse(float x, float y) => inputQueue.Add(() => Input.mousePosition = new Vector3(x, y, 0));
        public static void PressMouse() => inputQueue.Add(() => { Input.down = true; Input.held = true; });
        public static void ReleaseMouse() => inputQueue.Add(() => { Input.up = true; Input.held = false; });
        public static void PressKey(string name) => inputQueue.Add(() => Input.keysDown.Add(name));

        // Runs an action at the start of the next frame, whatever the time scale (messages from outside).
        public static void Post(Action action) => nextFrame.Add(action);

        // ---- the frame loop ----
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static void Step()
        {
            // Each frame advances by exactly FrameTime, unlike Unity's measured frame durations;
            // at 0.02 and a timeScale of 0.5, deltaTime is 0.01 while unscaledDeltaTime stays
            // 0.02.
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (var a in inputQueue) a();
            inputQueue.Clear();
            var posted = nextFrame.ToList();
            nextFrame.Clear();
            foreach (var a in posted) Guard(a);

            foreach (var b in Behaviours())
                if (!b._started && b.enabled && b._awoken && b is MonoBehaviour) { b._started = true; Call(b, "Start", null); }

            Triggers();

            foreach (var b in Behaviours())
                if (b._started && b.enabled && !b._destroyed && b.gameObject.activeInHierarchy) Call(b, "Update", null);

            foreach (var t in timers.Where(t => Time.time >= t.due).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (t.owner is null || !t.owner._destroyed) Guard(t.action);
            }
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner._destroyed || !co.owner.gameObject.activeInHierarchy) continue;
                if (Time.time >= co.waitUntil && (co.waitUntil >= 0 || Time.frameCount > -co.waitUntil)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done || c.owner._destroyed);

            foreach (var b in Behaviours())
                if (b._started && b.enabled && !b._destroyed && b.gameObject.activeInHierarchy) Call(b, "LateUpdate", null);

            foreach (var o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.down = Input.up = false;
            Input.keysDown.Clear();
            if (pendingScene is int s) { pendingScene = null; LoadScene(s); }
        }

        static List<Behaviour> Behaviours() =>
            live.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Behaviour>()).ToList();

        // ---- lifecycle ----
        internal static void Register(GameObject g) => live.Add(g);

        static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform._children.ToList())
                foreach (var d in Subtree(c.gameObject)) yield return d;
        }

        static void Activate(GameObject root)
        {
            foreach (var g in Subtree(root).ToList())
            {
                if (!g.activeInHierarchy || g._asset || g._destroyed) continue;
                foreach (var b in g._components.OfType<Behaviour>().ToList())
                {
                    if (!b._awoken) { b._awoken = true; Call(b, "Awake", null); }
                    if (b.enabled && !b._onEnabled && !b._destroyed) { b._onEnabled = true; Call(b, "OnEnable", null); }
                }
            }
        }

        static void Deactivate(GameObject root)
        {
            foreach (var g in Subtree(root).ToList())
                foreach (var b in g._components.OfType<Behaviour>().ToList())
                {
                    if (b._onEnabled) { b._onEnabled = false; Call(b, "OnDisable", null); }
                    if (b is MonoBehaviour mb) StopCoroutines(mb);
                }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!loading && !c.gameObject._asset && c.gameObject.activeInHierarchy) Activate(c.gameObject);
        }

        internal static void ActiveChanged(GameObject g, bool before)
        {
            if (loading || g._asset || before == g.activeInHierarchy) return;
            if (g.activeInHierarchy) Activate(g); else Deactivate(g);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (loading || !b._awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b._onEnabled) { b._onEnabled = true; Call(b, "OnEnable", null); }
            else if (!b.enabled && b._onEnabled) { b._onEnabled = false; Call(b, "OnDisable", null); }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0) AddTimer(null, t, () => pendingDestroy.Add(obj));
            else pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj._destroyed) return;
            if (obj is Component c && !(c is Transform))
            {
                // Destroying a single component sends it OnDisable but never OnDestroy, unlike
                // Unity, which calls OnDestroy on a destroyed MonoBehaviour.
                if (c is Behaviour b && b._onEnabled) { b._onEnabled = false; Call(b, "OnDisable", null); }
                c._destroyed = true;
                c.gameObject._components.Remove(c);
                return;
            }
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go.activeInHierarchy) Deactivate(go);
            foreach (var g in Subtree(go).ToList())
                foreach (var b in g._components.OfType<MonoBehaviour>().ToList())
                    if (b._awoken) Call(b, "OnDestroy", null);
            go.transform.parent?._children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (var g in Subtree(go).ToList())
            {
                g._destroyed = true;
                foreach (var c in g._components) c._destroyed = true;
                live.Remove(g);
            }
        }

        // ---- Instantiate ----
        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
                clone.name = source.name + "(Clone)";
                clone.transform.localPosition = position ?? source.transform.position;
                clone.transform.localRotation = rotation ?? source.transform.rotation;
            }
            finally { loading = wasLoading; }
            if (!loading && clone.activeInHierarchy) Activate(clone);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag };
            dst._activeSelf = src._activeSelf;
            map[src] = dst;
            map[src.transform] = dst.transform;
            var st = (RectTransform)src.transform;
            var dt = (RectTransform)dst.transform;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale; dt.sizeDelta = st.sizeDelta;
            foreach (var c in src._components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
            }
            foreach (var child in src.transform._children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(dt, false);
            }
            return dst;
        }

        static readonly Assembly engine = typeof(Object).Assembly;

        // Unity copies the serialized fields (public or [SerializeField]); references inside the copied
        // hierarchy point at the copies.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool native = t.Assembly == engine;
                    if (!native && (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case Events.UnityEventBase e: return e.Clone(o => o is null ? null : map.TryGetValue(o, out var t) ? t : o);
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in l) list.Add(Remap(item, map));
                    return list;
                // A dictionary field is copied shallowly here, whereas Unity does not serialize
                // dictionaries, so a Unity clone keeps whatever value the script's own initialiser
                // gives.
                case IDictionary d: return Activator.CreateInstance(value.GetType(), d);
                default: return value;
            }
        }

        // ---- timers and coroutines (scaled time) ----
        internal static void AddTimer(Object owner, float delay, Action action) =>
            timers.Add(new Timer { due = Time.time + Math.Max(delay, 0f), owner = owner, action = action });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool moved = false;
                Guard(() => moved = top.MoveNext());
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                // Only WaitForSeconds and nested enumerators are understood; any other yielded
                // value, such as a WaitUntil or an AsyncOperation, just waits one frame here,
                // unlike Unity.
                switch (top.Current)
                {
                    case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    default: co.waitUntil = -Time.frameCount; return; // the next frame
                }
            }
        }

        // ---- 2D triggers ----
        static void Triggers()
        {
            // Any two overlapping enabled colliders, other than an object and its own ancestor or
            // descendant, exchange trigger messages here; Unity also needs one of them to be a
            // trigger and a Rigidbody2D in the pair.
            var cols = live.Where(g => g.activeInHierarchy).SelectMany(g => g._components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].Overlaps(cols[j]) && !Related(cols[i].transform, cols[j].transform) && !Related(cols[j].transform, cols[i].transform))
                        now.Add((cols[i], cols[j]));
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && !now.Contains((b, a)))
                {
                    Send(a, b, "OnTriggerExit2D");
                    Send(b, a, "OnTriggerExit2D");
                }
            foreach (var (a, b) in now)
            {
                string msg = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a, b, msg);
                Send(b, a, msg);
            }
            touching = now;
        }

        static bool Related(Transform a, Transform b)
        {
            for (var t = b; t != null; t = t.parent) if (t == (object)a) return true;
            return false;
        }

        static void Send(Collider2D self, Collider2D other, string message)
        {
            if (self._destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (var mb in self.gameObject._components.OfType<MonoBehaviour>().ToList())
                Call(mb, message, other);
        }

        // ---- calling script methods by name ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (withArg ? 1 : 0));
            return methods[(type, name, withArg)] = m;
        }

        internal static void Call(Behaviour b, string name, object arg)
        {
            if (!(b is MonoBehaviour mb)) return;
            var m = arg != null ? Find(b.GetType(), name, true) : null;
            m ??= Find(b.GetType(), name, false);
            if (m == null) return;
            object result = null;
            Guard(() => result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null));
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
                Exceptions.Add(inner);
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }
    }
}
