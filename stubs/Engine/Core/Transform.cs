// Part of the stand-in for the Unity engine: Transform (hierarchy, positions) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Transform hierarchy. Each transform keeps a parent link and an ordered
    /// child list, and a transform with no parent sits in Host.RootTransforms instead. World
    /// position, rotation and lossy scale are not stored: they are worked out from the local values
    /// up the parent chain on every read. SetParent moves the transform between these lists, keeps
    /// the world pose when asked, and calls Host to activate or deactivate the object when
    /// reparenting changes activeInHierarchy. MakeRect swaps a RectTransform into the old
    /// transform's place in its sibling list and component list.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        protected internal Transform() { }

        public Transform parent { get => m_parent; set => SetParent(value, true); }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null)
                    t = t.m_parent;
                return t;
            }
        }

        public int childCount => m_children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count)
                throw new UnityException("Transform child out of bounds");
            return m_children[index];
        }

        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        /// <summary>A child by name or by "a/b" path, active or not.</summary>
        public Transform Find(string n)
        {
            if (n == null)
                return null;
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                if (part == "..")
                {
                    t = t.m_parent;
                    if (t == null)
                        return null;
                    continue;
                }
                Transform next = null;
                foreach (Transform c in t.m_children)
                    if (c.m_go.name == part && !c.m_destroyed)
                    {
                        next = c;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.m_parent)
                if (ReferenceEquals(t, p))
                    return true;
            return false;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent))
                return;
            if (p != null && p.IsChildOf(this))
            {
                Debug.LogError("Cannot set a transform's parent to itself or its child");
                return;
            }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = m_go.activeInHierarchy;
            Detach();
            m_parent = p;
            if (p != null)
                p.m_children.Add(this);
            else if (m_go.IsLive)
                Host.AddRoot(m_go);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (m_go.IsLive && was != m_go.activeInHierarchy)
            {
                if (was)
                    Host.Deactivate(m_go);
                else
                    Host.Activate(m_go);
            }
        }

        internal void Detach()
        {
            if (m_parent != null)
                m_parent.m_children.Remove(this);
            else
                Host.RemoveRoot(m_go);
            m_parent = null;
        }

        private List<Transform> Siblings => m_parent != null ? m_parent.m_children : Host.RootTransforms;

        public int GetSiblingIndex() => Math.Max(0, Siblings.IndexOf(this));

        public void SetSiblingIndex(int index)
        {
            List<Transform> s = Siblings;
            if (!s.Remove(this))
                return;
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
            set => m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
            set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
        }

        /// <summary>AddComponent&lt;RectTransform&gt;: the RectTransform takes the Transform's place.</summary>
        internal static RectTransform MakeRect(GameObject go)
        {
            Transform old = go.m_transform;
            RectTransform r = new RectTransform();
            r.m_go = go;
            r.m_parent = old.m_parent;
            r.m_localPosition = old.m_localPosition;
            r.m_localRotation = old.m_localRotation;
            r.m_localScale = old.m_localScale;
            r.m_children.AddRange(old.m_children);
            foreach (Transform c in r.m_children)
                c.m_parent = r;
            List<Transform> siblings = old.m_parent != null ? old.m_parent.m_children : Host.RootTransforms;
            int i = siblings.IndexOf(old);
            if (i >= 0)
                siblings[i] = r;
            go.m_components[go.m_components.IndexOf(old)] = r;
            go.m_transform = r;
            old.m_destroyed = true;
            return r;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        /// <summary>Anchors are not laid out: the anchored position is the local position.</summary>
        public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
