// Stand-in for Unity's physics: sphere and box triggers by a plain overlap check each frame; Rigidbody only keeps its values.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 force, torque;

        /// <summary>
        /// The mode is ignored and the force only adds into the public force field; unlike Unity,
        /// nothing moves the body or changes its velocity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => this.force = this.force + force;
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => this.torque = this.torque + torque;
    }

    public abstract class Collider : Component
    {
        static readonly List<Collider> all = new List<Collider>(), live = new List<Collider>();
        static List<Pair> touching = new List<Pair>(), now = new List<Pair>();
        static HashSet<Pair> touchingSet = new HashSet<Pair>(), nowSet = new HashSet<Pair>();

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal Vector3 min, max, centerWorld;
        internal float radiusWorld;

        protected Collider() { all.Add(this); }

        internal abstract void Refresh();

        internal Vector3 WorldCenter(Vector3 center)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            return t.position + t.rotation * new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
        }

        readonly struct Pair : IEquatable<Pair>
        {
            public readonly Collider a, b;
            public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
            public bool Equals(Pair o) => (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            public override int GetHashCode() => RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
        }

        internal static void CheckTriggers()
        {
            all.RemoveAll(c => c == null);
            live.Clear();
            foreach (Collider c in all)
                if (c.enabled && c.gameObject.activeInHierarchy) { c.Refresh(); live.Add(c); }
            live.Sort((p, q) => p.min.x.CompareTo(q.min.x));
            for (int i = 0; i < live.Count; i++)
            {
                Collider p = live[i];
                for (int j = i + 1; j < live.Count && live[j].min.x < p.max.x; j++)
                {
                    Collider q = live[j];
                    // Pairs are taken without checking isTrigger or any Rigidbody, so two
                    // overlapping plain colliders also get OnTriggerEnter and OnTriggerExit, where
                    // Unity needs a trigger on one side; OnTriggerStay is never sent, unlike
                    // Unity.
                    if (q.min.y < p.max.y && p.min.y < q.max.y && q.min.z < p.max.z && p.min.z < q.max.z && Overlap(p, q))
                    {
                        var pair = new Pair(p, q);
                        now.Add(pair);
                        nowSet.Add(pair);
                    }
                }
            }
            foreach (Pair pair in touching)
                if (!nowSet.Contains(pair)) Send("OnTriggerExit", pair);
            foreach (Pair pair in now)
                if (!touchingSet.Contains(pair)) Send("OnTriggerEnter", pair);
            (touching, now) = (now, touching);
            (touchingSet, nowSet) = (nowSet, touchingSet);
            now.Clear();
            nowSet.Clear();
        }

        static void Send(string message, Pair pair)
        {
            if (pair.a != null) pair.a.gameObject.SendMessage(message, pair.b);
            if (pair.b != null) pair.b.gameObject.SendMessage(message, pair.a);
        }

        static bool Overlap(Collider p, Collider q)
        {
            bool ps = p is SphereCollider, qs = q is SphereCollider;
            // Two boxes touch once their world axis-aligned bounds overlap, and a sphere is tested
            // against a box's bounds too, so rotated boxes hit more than Unity's oriented boxes.
            if (!ps && !qs) return true;
            if (ps && qs)
            {
                Vector3 d = p.centerWorld - q.centerWorld;
                float r = p.radiusWorld + q.radiusWorld;
                return d.x * d.x + d.y * d.y + d.z * d.z < r * r;
            }
            Collider s = ps ? p : q, b = ps ? q : p;
            Vector3 c = s.centerWorld;
            float dx = c.x - Mathf.Clamp(c.x, b.min.x, b.max.x), dy = c.y - Mathf.Clamp(c.y, b.min.y, b.max.y), dz = c.z - Mathf.Clamp(c.z, b.min.z, b.max.z);
            return dx * dx + dy * dy + dz * dz < s.radiusWorld * s.radiusWorld;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void Refresh()
        {
            Vector3 s = transform.lossyScale;
            centerWorld = WorldCenter(center);
            radiusWorld = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            Vector3 r = new Vector3(radiusWorld, radiusWorld, radiusWorld);
            min = centerWorld - r;
            max = centerWorld + r;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void Refresh()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion q = t.rotation;
            centerWorld = WorldCenter(center);
            Vector3 x = q * new Vector3(size.x * s.x * 0.5f, 0f, 0f), y = q * new Vector3(0f, size.y * s.y * 0.5f, 0f), z = q * new Vector3(0f, 0f, size.z * s.z * 0.5f);
            Vector3 e = new Vector3(Math.Abs(x.x) + Math.Abs(y.x) + Math.Abs(z.x), Math.Abs(x.y) + Math.Abs(y.y) + Math.Abs(z.y), Math.Abs(x.z) + Math.Abs(y.z) + Math.Abs(z.z));
            min = centerWorld - e;
            max = centerWorld + e;
        }
    }
}
