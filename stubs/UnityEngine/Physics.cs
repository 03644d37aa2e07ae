// A stand-in for the Unity engine: physics on spheres only. Bodies move by their velocity and
// touching colliders get collision messages; nothing pushes them apart.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        internal static void Clear() => touching.Clear();
        internal static void ClearIgnored() => Array.Clear(ignored);

        static List<SphereCollider> Colliders() =>
            Host.Scene().SelectMany(o => o.components.OfType<SphereCollider>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest sphere that the ray enters within maxDistance; a ray that starts inside a sphere passes it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            foreach (var s in Colliders())
            {
                Vector3 fromCenter = origin - s.transform.position;
                float c = Vector3.Dot(fromCenter, fromCenter) - s.radius * s.radius;
                float b = Vector3.Dot(fromCenter, dir);
                float disc = b * b - c;
                if (c <= 0 || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > best) continue;
                best = t;
                Vector3 point = origin + dir * t;
                hitInfo = new RaycastHit { point = point, normal = (point - s.transform.position).normalized, distance = t, collider = s };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Vector3.Distance(position, c.transform.position) <= radius + c.radius).ToArray();

        /// <summary>Moves each body by its velocity, then tells the colliders that begin or stop touching.</summary>
        internal static void Step(float dt)
        {
            foreach (var body in Host.Scene().Select(o => o.rigidbody).Where(b => b != null).ToList())
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.velocity += body.force / body.mass * dt;
                body.force = Vector3.zero;
                body.velocity *= Math.Max(0, 1 - body.drag * dt);
                body.transform.position += body.velocity * dt;
            }
            var now = new HashSet<(Collider, Collider)>();
            var all = Colliders();
            foreach (var a in all)
                foreach (var b in all)
                    if (a.id < b.id && a.gameObject != b.gameObject
                        && (a.rigidbody != null || b.rigidbody != null)
                        && !ignored[a.gameObject.layer, b.gameObject.layer]
                        && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                        now.Add((a, b));
            var before = touching;
            touching = now;
            foreach (var (a, b) in now.Where(p => !before.Contains(p)).ToList()) Tell(a, b, "OnCollisionEnter");
            foreach (var (a, b) in before.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToList()) Tell(a, b, "OnCollisionExit");
        }

        static void Tell(Collider a, Collider b, string message)
        {
            Host.Send(a.gameObject, message, new Collision(b));
            Host.Send(b.gameObject, message, new Collision(a));
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SphereCollider : Collider
    {
        /// <summary>
        /// Rays, overlaps, contacts and bounds all use this radius as it is, unlike Unity, where
        /// the transform's scale also scales a sphere collider.
        /// </summary>
        public float radius = 0.5f;
        public override Bounds bounds => new Bounds(transform.position, Vector3.one * radius * 2);
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        internal Vector3 force;

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
        }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 force) => this.force += force;
        /// <summary>
        /// Moves the transform at once, unlike Unity, where MovePosition takes effect during the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        /// <summary>
        /// Does nothing, since this stub has no sleeping bodies; in Unity it wakes a sleeping body.
        /// </summary>
        public void WakeUp() { }
    }

    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider collider) { this.collider = collider; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
