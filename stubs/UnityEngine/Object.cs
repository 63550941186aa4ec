// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour and
// MonoBehaviour with Unity's life order (Awake, OnEnable, Start, Update, LateUpdate, OnDisable,
// OnDestroy), deferred Destroy, Instantiate with field copy and a destroyed object that equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool mDestroyed;
        static int sNextId;
        readonly int mId = ++sNextId;

        public int GetInstanceID() { return mId; }

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !Alive(a), bn = !Alive(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u && this == u; }
        public override int GetHashCode() { return mId; }
        /// <summary>
        /// This prints the short type name, unlike Unity, which prints the full name, such as "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object _obj)
        {
            if (Alive(_obj)) PlayerLoop.sDestroyQueue.Add(_obj);
        }

        public static void DontDestroyOnLoad(Object _obj)
        {
            GameObject go = _obj as GameObject ?? (_obj as Component)?.gameObject;
            // This marks the root of whatever hierarchy the object is in, unlike Unity, which
            // keeps only root GameObjects and warns when given a child.
            if (go != null) go.transform.root.gameObject.mDontDestroy = true;
        }

        public static T Instantiate<T>(T _original, Transform _parent) where T : Object
        {
            GameObject source = _original as GameObject ?? (_original as Component).gameObject;
            GameObject clone = Cloner.Clone(source, _parent);
            if (_original is GameObject) return clone as T;
            return clone.GetComponent(_original.GetType()) as T;
        }

        public static T[] FindObjectsOfType<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in PlayerLoop.sObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.mComponents)
                    if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwakened;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type _type) { return mGameObject.GetComponent(_type); }
        public T GetComponentInChildren<T>(bool _includeInactive = false) { return mGameObject.GetComponentInChildren<T>(_includeInactive); }
        public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }

        /// <summary>What the player's inspect prints of an engine component beside its fields.</summary>
        internal virtual string Info() { return null; }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (mAwakened && mGameObject.activeInHierarchy && !PlayerLoop.sLoading)
                    PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return mEnabled && mGameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, _routine);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mIsAsset;
        internal bool mDontDestroy;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string _name, params Type[] _components)
        {
            name = _name;
            bool rect = _components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            mTransform = rect ? new RectTransform() : new Transform();
            mTransform.mGameObject = this;
            mTransform.name = _name;
            mComponents.Add(mTransform);
            PlayerLoop.sObjects.Add(this);
            foreach (Type t in _components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }
        [Obsolete] public bool active { get { return activeInHierarchy; } }

        /// <summary>Active itself and in every parent, and part of a scene (not a prefab asset).</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (mDestroyed || !mActiveSelf) return false;
                Transform p = mTransform.parent;
                return p == null ? !mIsAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool _value)
        {
            if (mActiveSelf == _value) return;
            List<GameObject> subtree = Subtree();
            bool[] before = subtree.Select(g => g.activeInHierarchy).ToArray();
            mActiveSelf = _value;
            if (PlayerLoop.sLoading) return;
            for (int i = 0; i < subtree.Count; i++)
            {
                GameObject g = subtree[i];
                bool now = g.activeInHierarchy;
                if (now && !before[i]) PlayerLoop.Activate(g);
                else if (!now && before[i]) PlayerLoop.Deactivate(g);
            }
        }

        internal List<GameObject> Subtree()
        {
            List<GameObject> list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].mTransform.mChildren) list.Add(c.gameObject);
            return list;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type _type)
        {
            foreach (RequireComponent req in _type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type) == null) AddComponent(req.m_Type);
            if (typeof(RectTransform).IsAssignableFrom(_type))
            {
                if (!(mTransform is RectTransform)) mTransform.BecomeRect();
                return mTransform;
            }
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.mGameObject = this;
            // The name is copied once here, unlike Unity, where a component's name is always its
            // GameObject's name, so renaming the GameObject later leaves this one unchanged.
            c.name = name;
            mComponents.Add(c);
            if (!PlayerLoop.sLoading && activeInHierarchy) PlayerLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
                if (c is T t && !c.mDestroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type _type)
        {
            foreach (Component c in mComponents)
                if (_type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>(bool _includeInactive = false)
        {
            foreach (GameObject g in Subtree())
            {
                if (!_includeInactive && !g.activeInHierarchy) continue;
                T t = g.GetComponent<T>();
                if (t != null) return t;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            // This walks every ancestor whether it is active or not, unlike Unity, which by
            // default skips inactive GameObjects.
            for (Transform t = mTransform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour mOwner;
        internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal float mResumeAt;
        internal Coroutine mWaitFor;
        internal bool mDone;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float mSeconds;
        public WaitForSeconds(float _seconds) { mSeconds = _seconds; }
    }

    /// <summary>Runs coroutines: to the first yield at once, then once a frame after Update.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> sRunning = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour _owner, IEnumerator _routine)
        {
            Coroutine co = new Coroutine { mOwner = _owner };
            co.mStack.Push(_routine);
            sRunning.Add(co);
            Step(co);
            return co;
        }

        internal static void StopAll(MonoBehaviour _owner)
        {
            foreach (Coroutine co in sRunning.Where(c => c.mOwner == (object)_owner).ToList())
            {
                co.mDone = true;
                sRunning.Remove(co);
            }
        }

        internal static void Clear() { sRunning.Clear(); }

        internal static void Tick()
        {
            foreach (Coroutine co in sRunning.ToArray())
            {
                if (co.mDone) continue;
                if (!co.mOwner.gameObject.activeInHierarchy || co.mOwner.mDestroyed) { co.mDone = true; sRunning.Remove(co); continue; }
                if (co.mWaitFor != null && !co.mWaitFor.mDone) continue;
                if (Time.time + 1e-4f < co.mResumeAt) continue;
                Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            co.mWaitFor = null;
            co.mResumeAt = 0;
            while (co.mStack.Count > 0)
            {
                IEnumerator top = co.mStack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.mStack.Clear(); break; }
                if (!more) { co.mStack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.mStack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.mResumeAt = Time.time + w.mSeconds;
                else if (y is Coroutine other) co.mWaitFor = other;
                else co.mResumeAt = Time.time + Time.deltaTime;
                return;
            }
            co.mDone = true;
            sRunning.Remove(co);
        }
    }

    /// <summary>Instantiate: clones the object, its children, tag, layer and components.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject _source, Transform _parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool loading = PlayerLoop.sLoading;
            PlayerLoop.sLoading = true;
            GameObject root = Copy(_source, _parent, map);
            root.name = _source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            PlayerLoop.sLoading = loading;
            if (!loading && root.activeInHierarchy) PlayerLoop.Activate(root, true);
            return root;
        }

        static GameObject Copy(GameObject _source, Transform _parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(_source.name, _source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = _source.tag;
            go.layer = _source.layer;
            go.mActiveSelf = _source.mActiveSelf;
            map[_source] = go;
            Transform t = go.transform;
            _source.transform.CopyTo(t);
            t.SetParent(_parent, false);
            map[_source.transform] = t;
            foreach (Component c in _source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component copy = go.AddComponent(c.GetType());
                CopyFields(c, copy);
                map[c] = copy;
            }
            foreach (Transform child in _source.transform.mChildren.ToArray())
                Copy(child.gameObject, t, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> Fields(Type _type)
        {
            for (Type t = _type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Engine components copy all their state; scripts copy their serialized fields.</summary>
        internal static bool Serialized(FieldInfo f)
        {
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            if (f.IsNotSerialized) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(Component from, Component to)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                if (!Serialized(f) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                // Only arrays and UnityEvents get their own copy below, so lists and serializable
                // class values stay shared with the original, unlike Unity, which gives the clone
                // its own copies of them.
                object v = f.GetValue(from);
                if (v is Array a) v = a.Clone();
                else if (v is Events.UnityEventBase e) v = e.CloneEvent();
                f.SetValue(to, v);
            }
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.DeclaringType == typeof(Component) || f.FieldType.IsValueType) continue;
                object v = f.GetValue(c);
                // Object references held in lists are not redirected to the clone, unlike Unity,
                // which remaps them as it does single fields and arrays.
                if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                else if (v is Object[] arr)
                    for (int i = 0; i < arr.Length; i++)
                        if (arr[i] != null && map.TryGetValue(arr[i], out Object n)) arr[i] = n;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string _header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string _tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string _menu) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;
        public RequireComponent(Type _type) { m_Type = _type; }
    }
}
