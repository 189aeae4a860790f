// Stand-in for the Unity engine's physics, kept small: rigidbodies, box/sphere colliders, enter messages, sphere casts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public float mass { get; set; } = 1f;

        static Vector3 Change(Vector3 v, float mass, ForceMode mode) =>
            mode == ForceMode.Force ? v / mass * Time.fixedDeltaTime
            : mode == ForceMode.Acceleration ? v * Time.fixedDeltaTime
            : mode == ForceMode.Impulse ? v / mass : v;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += Change(force, mass, mode);
        }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic && !freezeRotation) angularVelocity += Change(torque, mass, mode);
        }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
            if (!freezeRotation && angularVelocity.sqrMagnitude > 0f)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public Vector3 size => extents * 2f;
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public abstract Bounds bounds { get; }
        internal Vector3 Closest(Vector3 p)
        {
            if (this is SphereCollider s)
            {
                var c = bounds.center;
                var d = p - c;
                return d.magnitude <= s.WorldRadius ? p : c + d.normalized * s.WorldRadius;
            }
            var b = bounds;
            return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var half = Vector3.Scale(size, s) * 0.5f;
                var r = transform.rotation;
                var ext = new Vector3(
                    Mathf.Abs((r * Vector3.right).x) * Mathf.Abs(half.x) + Mathf.Abs((r * Vector3.up).x) * Mathf.Abs(half.y) + Mathf.Abs((r * Vector3.forward).x) * Mathf.Abs(half.z),
                    Mathf.Abs((r * Vector3.right).y) * Mathf.Abs(half.x) + Mathf.Abs((r * Vector3.up).y) * Mathf.Abs(half.y) + Mathf.Abs((r * Vector3.forward).y) * Mathf.Abs(half.z),
                    Mathf.Abs((r * Vector3.right).z) * Mathf.Abs(half.x) + Mathf.Abs((r * Vector3.up).z) * Mathf.Abs(half.y) + Mathf.Abs((r * Vector3.forward).z) * Mathf.Abs(half.z));
                return new Bounds { center = transform.TransformPoint(center), extents = ext };
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
        public override Bounds bounds => new Bounds { center = transform.TransformPoint(center), extents = Vector3.one * WorldRadius };
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => names.FirstOrDefault(p => p.Value == name).Value == name ? names.First(p => p.Value == name).Key : -1;
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public const int DefaultRaycastLayers = -5;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() => touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live() => World.Objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(a.bounds.center, b.bounds.center) <= sa.WorldRadius + sb.WorldRadius;
            if (a is SphereCollider || b is SphereCollider)
            {
                var (s, box) = a is SphereCollider ? (a, b) : (b, a);
                var c = s.bounds.center;
                return Vector3.Distance(box.Closest(c), c) <= ((SphereCollider)s).WorldRadius;
            }
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x <= y.max.x && x.max.x >= y.min.x && x.min.y <= y.max.y && x.max.y >= y.min.y && x.min.z <= y.max.z && x.max.z >= y.min.z;
        }

        internal static void Step(float dt)
        {
            foreach (var rb in World.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                rb.Integrate(dt);
            var live = Live().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a == null || b == null || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    World.SendToObject(a.gameObject, "OnTriggerEnter", b);
                    World.SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    var point = (a.Closest(b.bounds.center) + b.Closest(a.bounds.center)) * 0.5f;
                    var contacts = new[] { new ContactPoint { point = point } };
                    World.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = contacts });
                    World.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = contacts });
                }
            }
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction) =>
            SphereCastAll(new Ray(origin, direction), radius, Mathf.Infinity, DefaultRaycastLayers);

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                var b = c.bounds;
                var ext = b.extents + Vector3.one * radius;
                float near = 0f, far = maxDistance;
                bool hit = true;
                for (int k = 0; k < 3 && hit; k++)
                {
                    float o = ray.origin[k], d = ray.direction[k], lo = b.center[k] - ext[k], hi = b.center[k] + ext[k];
                    if (Mathf.Abs(d) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit) hits.Add(new RaycastHit { collider = c, distance = near, point = c.Closest(ray.GetPoint(near)) });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
