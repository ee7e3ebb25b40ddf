// Part of the stand-in for the Unity engine: 2D circle triggers, Rigidbody2D positions, and 3D raycast placeholders.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>Nothing is drawn, so no 3D ray hits anything.</summary>
    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) => new RaycastHit[0];
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public sealed class Rigidbody2D : Component
    {
        public float gravityScale = 1;

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0, 0, value); }

        /// <summary>Moves the transform at once (x, y; z kept).</summary>
        public void MovePosition(Vector2 p) { position = p; }

        /// <summary>
        /// Position and rotation change at once in this stub, unlike Unity's MovePosition and
        /// MoveRotation, which take effect during the next physics step.
        /// </summary>
        public void MoveRotation(float angle) { rotation = angle; }
    }

    /// <summary>After each fixed step: circle overlaps give trigger Enter/Stay/Exit.</summary>
    public static class Physics2D
    {
        private static readonly Dictionary<(int, int), (CircleCollider2D a, CircleCollider2D b)> s_touching =
            new Dictionary<(int, int), (CircleCollider2D, CircleCollider2D)>();

        private static Vector2 Center(CircleCollider2D c) => c.transform.TransformPoint(c.offset);

        private static float Radius(CircleCollider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            return c.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }

        internal static void Simulate()
        {
            List<CircleCollider2D> cols = new List<CircleCollider2D>();
            foreach (Object o in Host.FindObjects(typeof(Component)))
            {
                if (o is CircleCollider2D c && c.enabled)
                    cols.Add(c);
            }
            foreach (KeyValuePair<(int, int), (CircleCollider2D a, CircleCollider2D b)> p in new List<KeyValuePair<(int, int), (CircleCollider2D, CircleCollider2D)>>(s_touching))
                if (!Usable(p.Value.a) || !Usable(p.Value.b))
                {
                    s_touching.Remove(p.Key);
                    Send(p.Value.a, p.Value.b, Host.Msg.OnTriggerExit2D);
                }
            int n = cols.Count;
            Vector2[] centers = new Vector2[n];
            float[] radii = new float[n];
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            for (int i = 0; i < n; i++)
            {
                centers[i] = Center(cols[i]);
                radii[i] = Radius(cols[i]);
                bodies[i] = cols[i].attachedRigidbody;
            }
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    CircleCollider2D a = cols[i], b = cols[j];
                    // Pairs where neither collider is a trigger are skipped, so no collision
                    // messages are ever sent here, unlike Unity, which resolves such contacts and
                    // reports OnCollisionEnter2D and its kin.
                    if ((!a.isTrigger && !b.isTrigger) || (bodies[i] == null && bodies[j] == null) || (bodies[i] != null && bodies[i] == bodies[j]))
                        continue;
                    (int, int) key = a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID());
                    float r = radii[i] + radii[j];
                    bool overlap = (centers[i] - centers[j]).sqrMagnitude < r * r;
                    bool was = s_touching.ContainsKey(key);
                    if (overlap && !was)
                        s_touching[key] = (a, b);
                    else if (!overlap && was)
                        s_touching.Remove(key);
                    if (overlap || was)
                        Send(a, b, overlap ? (was ? Host.Msg.OnTriggerStay2D : Host.Msg.OnTriggerEnter2D) : Host.Msg.OnTriggerExit2D);
                }
        }

        private static bool Usable(Collider2D c) => Object.Alive(c) && c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>The message goes to every component of each object, with the other collider.</summary>
        private static void Send(Collider2D a, Collider2D b, Host.Msg msg)
        {
            if (Object.Alive(a) && Object.Alive(b))
            {
                foreach (Component c in a.gameObject.m_components.ToArray())
                    if (!c.m_destroyed)
                        Host.Call(c, msg, b);
            }
            if (Object.Alive(b) && Object.Alive(a))
            {
                foreach (Component c in b.gameObject.m_components.ToArray())
                    if (!c.m_destroyed)
                        Host.Call(c, msg, a);
            }
        }

        internal static void Clear() { s_touching.Clear(); }
    }
}
