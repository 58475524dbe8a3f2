// Stand-in for Unity's object model: objects, game objects, components, behaviours, transforms and
// scriptable objects. Messages (Awake, OnEnable, Start, Update ...) are sent by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal string _name;
        internal bool destroyed;

        public string name
        {
            get { return this is Component ? ((Component)this).gameObject._name : _name; }
            set { if (this is Component) ((Component)this).gameObject._name = value; else _name = value; }
        }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(b, null)) return !Alive(a);
            if (ReferenceEquals(a, null)) return !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Unity writes the full type name with its namespace, as in "Cube
        /// (UnityEngine.GameObject)"; this stub writes only the short type name.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Gives a live copy of a prefab loaded from Resources.</summary>
        public static Object Instantiate(Object original)
        {
            // Unity can clone any object, copying its current state. This stub clones only
            // GameObjects, or components on them, that were loaded from Resources, and anything
            // else throws NotSupportedException. It rebuilds the copy from the stored prefab JSON,
            // so changes made to the loaded original are not carried into the clone.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            if (source.prefabSource == null)
                throw new NotSupportedException("The stand-in instantiates prefabs loaded from Resources only");
            GameObject copy = Resources.Build(source.prefabSource, true);
            copy.name = source.name + "(Clone)";
            return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // Unity acts only on root objects and logs a warning when given a child; this stub
            // instead marks the root of the given object's hierarchy.
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, live, dontDestroy;
        internal Newtonsoft.Json.Linq.JObject prefabSource;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            _name = name;
            live = Engine.building == 0;
            if (live) Engine.objects.Add(this);
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return _tag; } set { _tag = value; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            Component c;
            Screen.constructing = true;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { Screen.constructing = false; }
            Serializer.FillDefaults(c);
            Attach(c);
            if (live && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return transform.Subtree().Select(t => t.gameObject)
                .Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Unity returns only components on active GameObjects here; this stub also returns
        /// components found on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the method on every script of this object and its active children.</summary>
        public void BroadcastMessage(string methodName)
        {
            foreach (Transform t in transform.Subtree().Where(t => t.gameObject.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(b, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine now up to its first yield, then once a frame as it asks.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            Engine.routines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
            Serializer.FillDefaults(o);
            return o;
        }

        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        public bool hasChanged { get; set; }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform t in c.Subtree()) yield return t;
        }

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            bool was = gameObject.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(wsc.x / ps.x, wsc.y / ps.y, wsc.z / ps.z);
            }
            Engine.ActivationChanged(gameObject, was);
        }

        public void SetAsFirstSibling() { Move(0); }
        public void SetAsLastSibling() { Move(_parent == null ? 0 : _parent.children.Count - 1); }
        /// <summary>
        /// Unity gives a root object its index among the scene's roots, and SetAsFirstSibling and
        /// SetAsLastSibling reorder those roots. In this stub a root always reports 0, and Move
        /// leaves it in place.
        /// </summary>
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }

        void Move(int index)
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(index, this);
        }

        /// <summary>Finds a descendant by a path of names such as "Canvas/Alpha".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Vector3 localPosition { get { return lp; } set { lp = value; hasChanged = true; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; hasChanged = true; } }
        public Vector3 localScale { get { return ls; } set { ls = value; hasChanged = true; } }
        public Vector3 lossyScale { get { return _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = lr * Vector3.Scale(ls, p) + lp;
            return _parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (inParent - lp);
            return new Vector3(v.x / ls.x, v.y / ls.y, v.z / ls.z);
        }

        public Vector3 position
        {
            get { return _parent == null ? lp : _parent.TransformPoint(lp); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? lr : _parent.rotation * lr; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    }

    /// <summary>The transform of a UI object; its anchored position is its local x and y.</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// Unity measures anchoredPosition from the anchors' reference point, which matches the
        /// local position only for some anchor and pivot settings.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Unity's RequireComponent also has constructors for two and three types, which fill
        /// m_Type1 and m_Type2. This stub has only the single-type constructor, so AddComponent
        /// checks one type per attribute.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
