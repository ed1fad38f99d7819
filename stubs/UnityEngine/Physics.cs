// Stand-in for Unity's physics (UnityEngine): box and sphere colliders that rays hit by layer,
// rigidbodies that move by their velocity each fixed step (no gravity, no collisions), and trigger
// overlaps that call OnTriggerEnter / OnTriggerExit. Written for this project; not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        // Distance along the ray to the first hit, with the world normal there.
        internal virtual bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0;
            normal = Vector3.zero;
            return false;
        }

        internal bool Live => !m_Destroyed && enabled && gameObject.activeInHierarchy && !gameObject.m_IsAsset;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 e = size * 0.5f;
                var b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            // Slab test in the box's own space.
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin) - center, d = toLocal.MultiplyVector(ray.direction);
            Vector3 e = size * 0.5f;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -e[i] || o[i] > e[i]) { distance = 0; normal = Vector3.zero; return false; }
                    continue;
                }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                float s = -1;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; s = 1; }
                if (t1 > tMin) { tMin = t1; axis = i; sign = s; }
                tMax = Math.Min(tMax, t2);
            }
            distance = 0;
            normal = Vector3.zero;
            // A ray starting inside the box does not hit it, as in Unity.
            if (tMax < tMin || tMin < 0 || axis < 0) return false;
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            Vector3 worldHit = transform.localToWorldMatrix.MultiplyPoint3x4(o + d * tMin + center);
            distance = (worldHit - ray.origin).magnitude;
            normal = transform.localToWorldMatrix.inverse.transpose.MultiplyVector(n).normalized;
            return true;
        }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2 * WorldRadius));

        internal override bool Raycast(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r;
            float disc = b * b - q;
            distance = 0;
            normal = Vector3.zero;
            if (q < 0 || disc < 0) return false;
            distance = -b - (float)Math.Sqrt(disc);
            if (distance < 0) return false;
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }

    /// <summary>
    /// Rays never hit this collider here, because it keeps the base Raycast that returns false, and
    /// its bounds are a point at the transform. In Unity a CharacterController is a capsule that
    /// raycasts and triggers can hit.
    /// </summary>
    public sealed class CharacterController : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        /// <summary>
        /// Sets the rotation at once, while Unity's MoveRotation takes effect in the next physics
        /// step.
        /// </summary>
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        static readonly HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!c.Raycast(ray, out float d, out Vector3 n) || d > maxDistance) continue;
                if (found && d >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
            }
            return found;
        }

        internal static IEnumerable<Collider> Colliders() =>
            Engine.Objects.SelectMany(o => o.GetComponents<Collider>()).Where(c => c.Live).ToArray();

        // After FixedUpdate: bodies move by their velocity, then trigger overlaps are reported.
        internal static void Step()
        {
            foreach (Rigidbody rb in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody>()).ToArray())
                rb.transform.position += rb.velocity * Time.fixedDeltaTime;

            Collider[] all = Colliders().ToArray();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || (bodies[i] == null && bodies[j] == null)) continue;
                    if (bodies[i] != null && bodies[i] == bodies[j]) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Where(p => !s_Overlaps.Contains(p)).ToArray())
            {
                Notify(a, b, "OnTriggerEnter");
                Notify(b, a, "OnTriggerEnter");
            }
            foreach ((Collider a, Collider b) in s_Overlaps.Where(p => !now.Contains(p)).ToArray())
            {
                if (a.m_Destroyed || b.m_Destroyed) continue;
                Notify(a, b, "OnTriggerExit");
                Notify(b, a, "OnTriggerExit");
            }
            s_Overlaps.Clear();
            s_Overlaps.UnionWith(now);
        }

        internal static void Reset() => s_Overlaps.Clear();

        static void Notify(Collider self, Collider other, string message)
        {
            // Only active and enabled behaviours get the message here, while Unity also sends
            // trigger messages to disabled MonoBehaviours.
            foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
                if (mb.isActiveAndEnabled) Engine.Call(mb, message, other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
            {
                float r = sa.WorldRadius + sb.WorldRadius;
                return (sa.bounds.center - sb.bounds.center).sqrMagnitude <= r * r;
            }
            // Any box is reduced to its world-axis bounds here, so a rotated box can overlap a
            // sphere or another box where Unity, which tests the oriented box, finds no contact.
            if (a is SphereCollider s) return SphereBox(s, b.bounds);
            if (b is SphereCollider s2) return SphereBox(s2, a.bounds);
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x <= y.max.x && x.max.x >= y.min.x && x.min.y <= y.max.y && x.max.y >= y.min.y && x.min.z <= y.max.z && x.max.z >= y.min.z;
        }

        static bool SphereBox(SphereCollider s, Bounds box)
        {
            Vector3 c = s.bounds.center, p = Vector3.Max(box.min, Vector3.Min(c, box.max));
            float r = s.WorldRadius;
            return (p - c).sqrMagnitude <= r * r;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "Player", 8 }
        };

        public static int NameToLayer(string layerName) => s_Layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}
