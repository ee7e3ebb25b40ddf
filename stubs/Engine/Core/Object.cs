// Part of the stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId;
        private int m_id = ++s_nextId;
        private string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get => m_name; set => m_name = value ?? ""; }

        public int GetInstanceID() => m_id;

        internal void NewId() { m_id = ++s_nextId; }

        internal static bool Alive(Object o) => !(o is null) && !o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            return la && lb ? ReferenceEquals(a, b) : la == lb;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_destroyed;

        public override int GetHashCode() => m_id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        /// <summary>Takes effect at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t)
        {
            if (Alive(obj))
                Host.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the hierarchy even when target lies below it, unlike Unity, which
            // only accepts root GameObjects and warns otherwise.
            if (Alive(go))
                go.transform.root.gameObject.m_dontDestroy = true;
        }

        public static Object Instantiate(Object original) => Cloner.Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Host.FindObjects(type))
                return o;
            return null;
        }

    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        /// <summary>A template (loaded view) or a clone under construction: not in the scene, gets no messages.</summary>
        internal bool m_asset;
        internal bool m_dontDestroy;
        /// <summary>Inspector-wired events (view on=), bound again on every clone.</summary>
        internal List<PersistentCall> m_calls;

        public int layer;
        /// <summary>
        /// Any string can be set as the tag in this stub, unlike Unity, which throws when the tag
        /// is not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            m_transform = new Transform();
            m_transform.m_go = this;
            m_components.Add(m_transform);
            if (!asset)
                Host.AddLive(this);
        }

        public GameObject gameObject => this;
        public Transform transform => m_transform;
        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_go.activeInHierarchy);
        internal bool IsLive => !m_asset && !m_destroyed;

        public void SetActive(bool value)
        {
            if (value == m_activeSelf)
                return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (IsLive && was != activeInHierarchy)
            {
                if (value)
                    Host.Activate(this);
                else
                    Host.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => AddComponentInternal(type, true);

        internal Component AddComponentInternal(Type type, bool messages)
        {
            if (type == typeof(Transform))
                return m_transform;
            if (type == typeof(RectTransform) && !(m_transform is RectTransform))
            {
                RectTransform r = Transform.MakeRect(this);
                if (IsLive)
                    Host.Register(r);
                return r;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null)
                        AddComponentInternal(need, messages);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_components.Add(c);
            if (messages && IsLive)
                Host.Attached(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (T c in Collect<T>(true, includeInactive, false))
                return c;
            return default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => new List<T>(Collect<T>(true, includeInactive, false)).ToArray();

        public T GetComponentInParent<T>()
        {
            foreach (T c in Collect<T>(false, false, true))
                return c;
            return default;
        }

        /// <summary>Components of T on this object, its descendants (depth-first) or its ancestors.</summary>
        internal IEnumerable<T> Collect<T>(bool children, bool includeInactive, bool parents)
        {
            if ((children || parents) && !includeInactive && !activeInHierarchy)
                yield break;
            foreach (Component c in m_components.ToArray())
                if (!c.m_destroyed && c is T t)
                    yield return t;
            if (children)
            {
                foreach (Transform ch in m_transform.m_children.ToArray())
                    if (includeInactive || ch.m_go.m_activeSelf)
                        foreach (T t in ch.m_go.Collect<T>(true, includeInactive, false))
                            yield return t;
            }
            else if (parents && m_transform.m_parent != null)
            {
                foreach (T t in m_transform.m_parent.m_go.Collect<T>(false, includeInactive, true))
                    yield return t;
            }
        }

        /// <summary>The first active object with this name (or "a/b" path) among the scene's roots and their descendants.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in Host.Roots)
                {
                    if (root.name != first || !root.m_activeSelf)
                        continue;
                    Transform t = slash < 0 ? root.m_transform : root.m_transform.Find(path.Substring(slash + 1));
                    if (t != null && t.m_go.activeInHierarchy)
                        return t.m_go;
                }
                if (name.StartsWith("/"))
                    return null;
                foreach (GameObject root in Host.Roots)
                    foreach (GameObject g in Descend(root))
                    {
                        Transform t = g.m_transform.Find(path);
                        if (t != null && t.m_go.activeInHierarchy)
                            return t.m_go;
                    }
                return null;
            }
            foreach (GameObject root in Host.Roots)
                foreach (GameObject g in Descend(root))
                    if (g.name == name)
                        return g;
            return null;
        }

        private static IEnumerable<GameObject> Descend(GameObject g)
        {
            if (!g.m_activeSelf)
                yield break;
            yield return g;
            foreach (Transform ch in g.m_transform.m_children.ToArray())
                foreach (GameObject d in Descend(ch.m_go))
                    yield return d;
        }
    }

    public class Component : Object
    {
        internal GameObject m_go;
        internal bool m_awoken, m_started, m_enabledSignalled;

        public GameObject gameObject => m_go;
        public Transform transform => m_go?.m_transform;

        public override string name
        {
            get => m_go != null ? m_go.name : base.name;
            set { if (m_go != null) m_go.name = value; else base.name = value; }
        }

        public string tag { get => m_go.tag; set => m_go.tag = value; }

        public T GetComponent<T>() => m_go.GetComponent<T>();
        public Component GetComponent(Type type) => m_go.GetComponent(type);
        public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>(false);
        public T[] GetComponentsInChildren<T>() => m_go.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                Host.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => m_enabled && m_go != null && m_go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield now, then resumes each frame; null (as Unity) if the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (m_go == null || m_destroyed || !m_go.IsLive || !m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Scheduler.Start(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }
        public void StopAllCoroutines() { Scheduler.StopAll(this); }

        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time); }

        public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>
        /// Only the constructor runs in this stub, unlike Unity's CreateInstance, which also calls
        /// Awake and OnEnable on the new object.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
