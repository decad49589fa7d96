// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform: the hierarchy, active state, Unity's null semantics of
// destroyed objects, and Instantiate (a deep copy of a hierarchy whose inner references point at
// the copy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal string _name = "";
        internal bool destroyed;

        /// <summary>A component's name is its game object's.</summary>
        public string name
        {
            get => this is Component c ? c.gameObject._name : _name;
            set { if (this is Component c) c.gameObject._name = value; else _name = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>A destroyed object is false and equals null, as in Unity.</summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        /// <summary>Takes effect at the end of the frame, or of the first frame after the delay.</summary>
        public static void Destroy(Object obj, float t = 0) { if (!(obj is null)) Host.destroys.Add((obj, Host.time + t)); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (!(g is null)) g.transform.root.gameObject.keep = true;
        }

        /// <summary>Objects active in the hierarchy (all but prefabs if includeInactive), as Unity.</summary>
        public static Object FindObjectOfType(Type type, bool includeInactive = false) => Find(type, includeInactive).FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object => (T)FindObjectOfType(typeof(T), includeInactive);
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object => Find(typeof(T), includeInactive).Cast<T>().ToArray();

        static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (GameObject g in Host.objects.ToArray())
                if (includeInactive ? !g.transform.root.gameObject.asset : g.Live)
                {
                    if (type.IsInstanceOfType(g)) yield return g;
                    foreach (Component c in g.components.ToArray())
                        if (type.IsInstanceOfType(c)) yield return c;
                }
        }

        /// <summary>
        /// A game object or component: the whole hierarchy with every component's fields (private and
        /// inherited, not [NonSerialized]); references into the hierarchy point at the copies; lists,
        /// arrays, dictionaries, [Serializable] classes and closures are copied; delegates are bound
        /// to the copies of their targets; UnityEvents keep only the listeners added while the host
        /// built the scene (Unity's persistent ones). Other objects (sprites...): a shallow copy.
        /// </summary>
        static Object Clone(Object original, Transform parent)
        {
            if (!(original is GameObject || original is Component))
            {
                var o = (Object)original.MemberwiseClone();
                o._name = original.name + "(Clone)";
                return o;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var comps = new List<Component>();
            GameObject dst = CloneTree(src, map, comps);
            foreach (Component c in comps) CopyFields(c, map[c], typeof(Component), map);
            dst._name = src.name + "(Clone)";
            if (parent is null)
            {
                dst.transform.localPosition = src.transform.position;
                dst.transform.localRotation = src.transform.rotation;
            }
            else dst.transform.Link(parent);
            Host.Refresh(dst);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> comps)
        {
            var g = new GameObject(src.name) { active = src.active, tag = src.tag, layer = src.layer };
            map[src] = g;
            foreach (Component c in src.components)
            {
                map[c] = c is Transform ? g.transform : g.Add((Component)Activator.CreateInstance(c.GetType(), true));
                comps.Add(c);
            }
            foreach (Transform ch in src.transform.children) CloneTree(ch.gameObject, map, comps).transform.Link(g.transform);
            return g;
        }

        static void CopyFields(object src, object dst, Type stop, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != stop && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v is null || v is string || v is Type || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object done)) return done;
            if (v is Object) return v;
            if (v is Delegate d)
            {
                Delegate r = null;
                foreach (Delegate x in d.GetInvocationList())
                {
                    object target = CopyValue(x.Target, map);
                    r = Delegate.Combine(r, target == x.Target ? x : Delegate.CreateDelegate(x.GetType(), target, x.Method));
                }
                return r;
            }
            if (v is UnityEventBase e) return map[v] = e.CloneWith(x => (Delegate)CopyValue(x, map));
            Type t = v.GetType();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                map[v] = n;
                if (a.Rank == 1 && !t.GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
            {
                object n = map[v] = Activator.CreateInstance(t);
                if (v is IList l) foreach (object x in l) ((IList)n).Add(CopyValue(x, map));
                else foreach (DictionaryEntry x in (IDictionary)v) ((IDictionary)n)[CopyValue(x.Key, map)] = CopyValue(x.Value, map);
                return n;
            }
            if (t.IsDefined(typeof(CompilerGeneratedAttribute), false) ||
                t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object n = map[v] = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, null, map);
                return n;
            }
            return v;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, keep;
        /// <summary>
        /// Any string can be assigned here, and CompareTag only compares strings; Unity reports an
        /// error when the tag is not defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted; Unity allows only layers 0 to 31 and reports an error for any other
        /// value.
        /// </summary>
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        /// <summary>Every game object has a RectTransform.</summary>
        public GameObject(string name)
        {
            _name = name;
            // Unity gives a new game object a plain Transform and gives a RectTransform only to UI
            // objects; here every object, UI or not, gets a RectTransform, so casting transform to
            // RectTransform always succeeds.
            transform = Add(new RectTransform());
            Host.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Active in the hierarchy, alive and not a registered prefab.</summary>
        internal bool Live
        {
            get
            {
                for (Transform t = transform; ; t = t.parent)
                {
                    if (!t.gameObject.active || t.gameObject.destroyed) return false;
                    if (t.parent is null) return !t.gameObject.asset;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        internal T Add<T>(T c) where T : Component
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m) Host.behaviours.Add(m);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the [RequireComponent] ones first; Awake/OnEnable at once when active.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
            Component c = Add((Component)Activator.CreateInstance(type, true));
            if (c is MonoBehaviour m) Host.Sync(m);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Itself first, then its children depth first; inactive ones skipped unless asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(list, includeInactive);
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            foreach (Component c in components) if (c is T t) list.Add(t);
            foreach (Transform ch in transform.children)
                if (includeInactive || ch.gameObject.active) ch.gameObject.Collect(list, includeInactive);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        /// <summary>The first active game object with that name.</summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.Live);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string tag) => go.tag == tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        /// <summary>Toggling a script runs its OnEnable/OnDisable when its object is active.</summary>
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour m) Host.Sync(m);
            }
        }

        public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;
    }

    /// <summary>
    /// Unity's messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) are found
    /// by name on the script's own class first, public or private, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCo(this, routine, null);

        /// <summary>A method with no such name is logged and nothing starts.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Host.Find(GetType(), methodName, -1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            return Host.StartCo(this, (IEnumerator)m.Invoke(this, args), methodName);
        }

        /// <summary>Stops only the coroutine running that very enumerator.</summary>
        public void StopCoroutine(IEnumerator routine) => Host.StopCo(this, c => c.routine == routine);

        /// <summary>Stops the ones started by that name.</summary>
        public void StopCoroutine(string methodName) => Host.StopCo(this, c => c.method == methodName);
        public void StopCoroutine(Coroutine routine) => Host.StopCo(this, c => c == routine);
        public void StopAllCoroutines() => Host.StopCo(this, c => true);

        /// <summary>Calls the method by name after the delay, even if the object is inactive then.</summary>
        public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time);
        public void CancelInvoke() => Host.invokes.RemoveAll(p => p.m == this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(p => p.m == this && p.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>World position = parent's position + parent's rotation * (parent's scale * local).</summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent is null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Enumerates a copy of the child list, so every child is visited even when children are
        /// reparented or reordered inside a foreach; Unity walks the live list by index, so moving
        /// a child during the loop makes it skip others.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent is null ? value : Div(Quaternion.Inverse(_parent.rotation) * (value - _parent.position), _parent.lossyScale);
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z));

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>Last among the new parent's children; active state follows the new parent.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Link(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p is null ? scale : Div(scale, p.lossyScale);
            }
            Host.Refresh(gameObject);
        }

        internal void Link(Transform p)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
        }

        /// <summary>A child by name, or by path "a/b"; inactive ones too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) is null) return null;
            return t;
        }

        /// <summary>
        /// A root object always reports index 0, and SetSiblingIndex and SetAsLastSibling leave a
        /// root where it is; in Unity, root objects are ordered among their scene's roots and can
        /// be moved.
        /// </summary>
        public int GetSiblingIndex() => _parent is null ? 0 : _parent.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            if (_parent is null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }

    /// <summary>Anchors sit at the parent's centre: anchoredPosition is the local x, y.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
