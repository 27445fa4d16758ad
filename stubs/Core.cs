// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform, the inspector attributes, coroutines): the members src/ calls, working as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }
        internal bool _destroyed;

        static bool IsNull(Object o) => o is null || o._destroyed;
        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Host.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Instantiate(original, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            go.transform.root.gameObject._dontDestroy = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true, _dontDestroy, _asset;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject here gets a RectTransform, unlike Unity, where only UI objects do
            // and others get a plain Transform.
            transform = new RectTransform();
            Attach(transform);
            Host.Register(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            _components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Host.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // As in Unity, a destroyed object throws when asked for a component.
        public T GetComponent<T>() => !_destroyed ? _components.OfType<T>().FirstOrDefault()
            : throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
        /// <summary>
        /// This overload does not check for destruction and returns a result on a destroyed object,
        /// unlike Unity, which throws MissingReferenceException.
        /// </summary>
        public Component GetComponent(Type type) => _components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform)
            {
                var found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default;
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool before = activeInHierarchy;
            _activeSelf = value;
            Host.ActiveChanged(this, before);
        }

        /// <summary>
        /// Only an exact name match is found here; Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag that was never defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        // Calls the named method on every MonoBehaviour of this object, as Unity's SendMessage does.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in _components.OfType<MonoBehaviour>().ToList())
                Host.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        GameObject _gameObject;
        public GameObject gameObject { get => _gameObject; internal set => _gameObject = value; }
        // A component's name is its object's name.
        public override string name { get => _gameObject?.name ?? ""; set => _gameObject.name = value; }
        public Transform transform => gameObject.transform;
        /// <summary>
        /// tag is read-only on a component here; Unity's Component.tag can also be set.
        /// </summary>
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(System.Type type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool _awoken, _started, _onEnabled;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Host.EnabledChanged(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.AddTimer(this, time, () => Host.Call(this, methodName, null));
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);
        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * Vector3.right;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            _localRotation = Quaternion.Normalize(_localRotation * Quaternion.Euler(xAngle, yAngle, zAngle));

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => _children.Count;
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == _parent) return;
            bool before = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            _parent?._children.Remove(this);
            _parent = newParent;
            newParent?._children.Add(this);
            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                var ps = newParent == null ? Vector3.one : newParent.lossyScale;
                _localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            if (newParent != null && newParent.gameObject._asset) Host.MakePrefab(gameObject);
            Host.ActiveChanged(gameObject, before);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal float waitUntil;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
