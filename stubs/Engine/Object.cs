// Stand-in for Unity's object model: GameObject, components, their messages, Instantiate and Destroy.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        // A live copy of the whole hierarchy; references into it point at the copies.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<object, object>();
            var copy = Clone((original as GameObject) ?? ((Component)(Object)original).gameObject, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            copy.transform.SetParent(parent);
            return (T)map[original];
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
            {
                var c = (Component)Activator.CreateInstance(component.GetType());
                c.go = copy;
                copy.components.Add(c);
                map[component] = c;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = Clone(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                // A UnityEvent is copied with no listeners here, while Unity's Instantiate keeps
                // the listeners set in the inspector.
                case Events.UnityEvent: return new Events.UnityEvent();
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map));
                    return list;
            }
            if (value == null || !value.GetType().IsClass || !value.GetType().IsDefined(typeof(SerializableAttribute), false) || value is string) return value;
            var copy = Activator.CreateInstance(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }

        // Takes effect at the end of the frame, or after the delay.
        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Time.time + t));

        /// <summary>
        /// Destroying a lone component here only marks it destroyed. It stays in its GameObject's
        /// list, so GetComponent can still return it, and it gets neither OnDisable nor OnDestroy.
        /// Unity removes the component and sends both.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in g.components)
                {
                    if (c is MonoBehaviour m)
                    {
                        m.SetLive(false);
                        if (m.awoken) m.Send("OnDestroy");
                    }
                    c.destroyed = true;
                }
                g.transform.parentTransform?.children.Remove(g.transform);
            }
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        // Set by the host on prefab assets: they and their children get no messages.
        public bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { go = this });
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        bool live => activeInHierarchy && !IsAssetPart;
        bool IsAssetPart => isAsset || transform.parent != null && transform.parent.gameObject.IsAssetPart;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Sync();
        }

        // Awake and OnEnable for behaviours that went live, OnDisable for those that stopped.
        internal void Sync()
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour m) m.SetLive(live);
            }
            foreach (var child in transform.children.ToArray()) child.gameObject.Sync();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            if (c is MonoBehaviour m) m.SetLive(live);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.GetComponentInParent<T>());
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub enabled is a plain field: clearing it sends no OnDisable and stops nothing,
        /// unlike Unity, where disabling a behaviour calls OnDisable and stops its updates.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal void SetLive(bool value)
        {
            if (value == live || destroyed) return;
            live = value;
            if (value && !awoken)
            {
                awoken = true;
                Host.behaviours.Add(this);
                Send("Awake");
            }
            Send(value ? "OnEnable" : "OnDisable");
        }

        // Found by name on the most derived type that declares it, whatever its access.
        internal void Send(string message)
        {
            if (!messages.TryGetValue((GetType(), message), out var method))
            {
                for (var t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[(GetType(), message)] = method;
            }
            if (method != null) Host.Run(() => method.Invoke(this, null));
        }

        /// <summary>
        /// Unlike Unity, this stub starts a coroutine even on an inactive GameObject, where Unity
        /// refuses with an error. It also keeps it running after the GameObject is deactivated,
        /// where Unity stops it. Here only a destroyed owner or StopAllCoroutines ends it early.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this };
            coroutine.stack.Push(routine);
            if (coroutine.Step()) Host.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Host.coroutines.Where(c => c.owner == this)) c.stopped = true;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // The world position is the plain sum of local positions up the chain, whereas Unity
            // also applies each parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            gameObject.Sync();
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal bool stopped;

        internal bool Ready => wait is AsyncOperation op ? op.isDone : Time.time >= until;

        // Runs to the next yield; false when the routine has ended.
        internal bool Step()
        {
            try
            {
                while (stack.Count > 0 && !stopped && !owner.destroyed)
                {
                    var top = stack.Peek();
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                    if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                    wait = top.Current;
                    until = Time.time + (wait is WaitForSeconds w ? w.seconds : 0f);
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return false;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone { get; private set; }
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8f) { } }
}
