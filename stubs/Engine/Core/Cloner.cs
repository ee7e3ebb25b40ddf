// Part of the stand-in for the Unity engine: Object.Instantiate (deep clone of a hierarchy and its components' fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        private static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent)
        {
            if (!Object.Alive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Objects outside a hierarchy get a shallow memberwise copy, so reference fields
                // such as lists stay shared with the original. Unity instead copies the serialized
                // data.
                Object copy = (Object)s_memberwiseClone.Invoke(original, null);
                copy.NewId();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, map);
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component c)
                    CopyFields(c, p.Value, c.GetType(), map, true);
            clone.name = src.name + "(Clone)";

            Transform t = clone.m_transform;
            if (parent != null)
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            if (parent == null)
            {
                t.position = src.m_transform.position;
                t.rotation = src.m_transform.rotation;
            }

            if (parent != null && !parent.m_go.IsLive)
                return Result(original, clone, map);
            Materialize(clone, parent == null);
            BindCalls(clone);
            if (clone.activeInHierarchy)
                Host.Activate(clone);
            return Result(original, clone, map);
        }

        private static Object Result(Object original, GameObject clone, Dictionary<object, object> map) =>
            original is Component ? (Object)map[original] : clone;

        /// <summary>The copy of the objects and their components, not yet in the scene.</summary>
        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, true) { layer = src.layer, tag = src.tag, m_activeSelf = src.m_activeSelf, m_calls = src.m_calls };
            map[src] = g;
            if (src.m_transform is RectTransform)
                g.AddComponentInternal(typeof(RectTransform), false);
            Transform st = src.m_transform, gt = g.m_transform;
            gt.m_localPosition = st.m_localPosition;
            gt.m_localRotation = st.m_localRotation;
            gt.m_localScale = st.m_localScale;
            map[st] = gt;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                    continue;
                Component d = g.AddComponentInternal(c.GetType(), false);
                if (c is Behaviour b)
                    ((Behaviour)d).m_enabled = b.m_enabled;
                map[c] = d;
            }
            foreach (Transform ch in st.m_children)
            {
                if (ch.m_destroyed)
                    continue;
                GameObject cg = CloneTree(ch.m_go, map);
                cg.m_transform.m_parent = gt;
                gt.m_children.Add(cg.m_transform);
            }
            return g;
        }

        /// <summary>Instance fields below the engine's own base classes; [NonSerialized] and delegate fields keep the new object's value.</summary>
        private static FieldInfo[] Fields(Type type, bool component)
        {
            if (s_fields.TryGetValue(type, out FieldInfo[] found))
                return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && !(component && (t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(Object))); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return s_fields[type] = list.ToArray();
        }

        private static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, bool component)
        {
            foreach (FieldInfo f in Fields(type, component))
            {
                object v = f.GetValue(src);
                if (v is UnityEventBase)
                {
                    // UnityEvent fields get a fresh empty instance, so persistent listeners set on
                    // the original are not carried over. Unity copies them.
                    if (f.GetValue(dst) == null)
                        f.SetValue(dst, Activator.CreateInstance(v.GetType()));
                    continue;
                }
                f.SetValue(dst, CloneValue(v, map));
            }
        }

        /// <summary>Objects inside the clone are remapped; lists and arrays copied element-wise; [Serializable] plain classes deep-copied.</summary>
        private static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
                return null;
            if (v is Object o)
                return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || v is Type || v is MemberInfo)
                return v;
            if (map.TryGetValue(v, out object done))
                return done;
            if (v is Array a)
            {
                if (a.Rank != 1)
                    return a.Clone();
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = r;
                for (int i = 0; i < a.Length; i++)
                    r.SetValue(CloneValue(a.GetValue(i), map), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v, r = (IList)Activator.CreateInstance(t, src.Count);
                map[v] = r;
                foreach (object e in src)
                    r.Add(CloneValue(e, map));
                return r;
            }
            if (v is UnityEventBase)
                return Activator.CreateInstance(t);
            if (v is IEnumerable)
            {
                try
                {
                    return map[v] = Activator.CreateInstance(t, v);
                }
                catch (Exception)
                {
                    return v;
                }
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object r = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = r;
                CopyFields(v, r, t, map, false);
                return r;
            }
            return v;
        }

        private static void Materialize(GameObject go, bool root)
        {
            go.m_asset = false;
            if (root)
                Host.AddRoot(go);
            foreach (Component c in go.m_components)
                Host.Register(c);
            foreach (Transform ch in go.m_transform.m_children)
                Materialize(ch.m_go, false);
        }

        private static void BindCalls(GameObject go)
        {
            if (go.m_calls != null)
                foreach (PersistentCall call in go.m_calls)
                    call.Bind(go);
            foreach (Transform ch in go.m_transform.m_children)
                BindCalls(ch.m_go);
        }
    }
}
