// Stand-in for UnityEngine.Physics (Unity engine): raycasts against sphere and box colliders in world space
// (rotation and scale ignored), and OnCollisionEnter on both sides when a pair starts to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Player.Live.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = default;
            var dir = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Colliders())
            {
                if (c.Contains(origin) || !c.Cast(origin, dir, out float t, out Vector3 normal) || t >= best) continue;
                best = t;
                hit = new RaycastHit { point = origin + dir * t, normal = normal, distance = t, collider = c };
            }
            return hit.collider != null;
        }

        internal static void Step()
        {
            foreach (var o in Player.Live.ToList())
            {
                var body = o.GetComponent<Rigidbody>();
                // Velocity is integrated with no gravity, drag or rotation here, while Unity
                // applies gravity to a body that uses it, which is the default.
                if (body) o.transform.position += body.velocity * Time.deltaTime;
            }
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (!a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>()) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only OnCollisionEnter is raised, and overlapping bodies keep moving through
                    // each other, while Unity also pushes non-trigger colliders apart and raises
                    // OnCollisionStay and OnCollisionExit.
                    Enter(a, b);
                    Enter(b, a);
                }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            var point = other.ClosestPoint(self.Center);
            var collision = new Collision { collider = other, contacts = new[] { new ContactPoint { point = point, normal = (self.Center - point).normalized } } };
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Player.Call(b, "OnCollisionEnter", collision);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        internal Vector3 Center => transform.position + center;
        internal abstract Vector3 ClosestPoint(Vector3 p);
        internal abstract bool Cast(Vector3 origin, Vector3 dir, out float t, out Vector3 normal);
        internal bool Contains(Vector3 p) => (ClosestPoint(p) - p).magnitude < 1e-4f;
        internal bool Overlaps(Collider other) => other is SphereCollider s ? s.Overlaps(this)
            : this is SphereCollider me ? me.Overlaps(other) : Box.Intersects((BoxCollider)this, (BoxCollider)other);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            var d = p - Center;
            return d.magnitude <= radius ? p : Center + d.normalized * radius;
        }

        internal new bool Overlaps(Collider other) => (other.ClosestPoint(Center) - Center).magnitude < radius;

        internal override bool Cast(Vector3 o, Vector3 dir, out float t, out Vector3 normal)
        {
            var m = o - Center;
            float b = Vector3.Dot(m, dir), c = Vector3.Dot(m, m) - radius * radius, disc = b * b - c;
            t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
            normal = (o + dir * t - Center).normalized;
            return disc >= 0 && t >= 0;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal Vector3 Min => Center - size / 2;
        internal Vector3 Max => Center + size / 2;

        internal override Vector3 ClosestPoint(Vector3 p) => new Vector3(
            Math.Clamp(p.x, Min.x, Max.x), Math.Clamp(p.y, Min.y, Max.y), Math.Clamp(p.z, Min.z, Max.z));

        internal override bool Cast(Vector3 o, Vector3 dir, out float t, out Vector3 normal)
        {
            float near = 0, far = float.MaxValue;
            normal = Vector3.zero;
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-6f)
                {
                    if (os[i] < lo[i] || os[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    var n = new float[3];
                    n[i] = ds[i] > 0 ? -1 : 1;
                    normal = new Vector3(n[0], n[1], n[2]);
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far;
        }
    }

    static class Box
    {
        internal static bool Intersects(BoxCollider a, BoxCollider b) =>
            a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// There is no mass here, so Force and Acceleration both add force times deltaTime, and
        /// Impulse acts like VelocityChange; Unity divides Force and Impulse by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Impulse ? force : force * Time.deltaTime;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
    }
}
