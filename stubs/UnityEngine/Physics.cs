// Stand-in for Unity's physics: axis-aligned box colliders, rigidbodies moved by their velocity
// and gravity and pushed out of the static boxes they run into, OnCollisionEnter / OnTriggerEnter
// on the frame two boxes start to overlap (one of them with a rigidbody), and raycasts against
// the non-trigger boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A box of the given size around the object's position plus center; it does not turn with the object.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        /// <summary>
        /// The transform's scale is not applied to the box either, whereas Unity's BoxCollider
        /// grows and shrinks with the object's scale.
        /// </summary>
        internal Vector3 min => m_GameObject.m_Transform.position + center - size / 2;
        internal Vector3 max => m_GameObject.m_Transform.position + center + size / 2;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Step never reads angularVelocity, so bodies here never spin, unlike in Unity.
        /// </summary>
        public Vector3 angularVelocity;
        public bool useGravity = true;

        /// <summary>
        /// The body is empty here, while Unity recomputes the inertia tensor from the attached
        /// colliders.
        /// </summary>
        public void ResetInertiaTensor() { }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        private static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.ActiveComponents<Rigidbody>())
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.m_GameObject.m_Transform.position += body.velocity * dt;
            }

            List<Collider> colliders = Engine.ActiveComponents<Collider>();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider, Collider)>();
            var solid = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.m_GameObject == b.m_GameObject) continue;
                    if (a.m_GameObject.GetComponent<Rigidbody>() == null && b.m_GameObject.GetComponent<Rigidbody>() == null) continue;
                    if (!Overlap(a, b)) continue;
                    var key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    now.Add(key);
                    if (!contacts.Contains(key)) entered.Add((a, b));
                    if (!a.isTrigger && !b.isTrigger) solid.Add((a, b));
                }
            contacts = now;

            foreach ((Collider a, Collider b) in entered)
            {
                if (!a || !b) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToObject(a.m_GameObject, "OnTriggerEnter", b);
                    if (b) Engine.SendToObject(b.m_GameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.SendToObject(a.m_GameObject, "OnCollisionEnter", new Collision { gameObject = b.m_GameObject });
                    if (b && a) Engine.SendToObject(b.m_GameObject, "OnCollisionEnter", new Collision { gameObject = a.m_GameObject });
                }
            }

            foreach ((Collider a, Collider b) in solid)
            {
                // Pairs where both objects have a rigidbody are skipped, so two bodies pass
                // through each other, whereas Unity's solver separates them.
                if (!a || !b || (a.m_GameObject.GetComponent<Rigidbody>() == null) == (b.m_GameObject.GetComponent<Rigidbody>() == null)) continue;
                (Collider body, Collider wall) = a.m_GameObject.GetComponent<Rigidbody>() != null ? (a, b) : (b, a);
                // Only the position is corrected and the velocity is left unchanged, whereas a
                // Unity contact also stops the body's motion into the box.
                if (Overlap(body, wall)) body.m_GameObject.m_Transform.position += PushOut(body, wall);
            }
        }

        /// <summary>The shortest move that takes the body's box out of the static box.</summary>
        private static Vector3 PushOut(Collider body, Collider wall)
        {
            Vector3 bmin = body.min, bmax = body.max, wmin = wall.min, wmax = wall.max;
            var ways = new[]
            {
                new Vector3(wmax.x - bmin.x, 0, 0), new Vector3(wmin.x - bmax.x, 0, 0), new Vector3(0, wmax.y - bmin.y, 0),
                new Vector3(0, wmin.y - bmax.y, 0), new Vector3(0, 0, wmax.z - bmin.z), new Vector3(0, 0, wmin.z - bmax.z)
            };
            Vector3 shortest = ways[0];
            foreach (Vector3 way in ways)
                if (way.sqrMagnitude < shortest.sqrMagnitude) shortest = way;
            return shortest;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        /// <summary>The nearest non-trigger box along the ray that does not hold its origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = float.PositiveInfinity;
            foreach (Collider c in Engine.ActiveComponents<Collider>())
            {
                if (c.isTrigger) continue;
                Vector3 min = c.min, max = c.max;
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y && origin.z >= min.z && origin.z <= max.z) continue;
                float near = 0, far = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, min.x, max.x, ref near, ref far) || !Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    || !Slab(origin.z, d.z, min.z, max.z, ref near, ref far)) continue;
                if (near <= maxDistance && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (System.Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            near = System.Math.Max(near, t1);
            far = System.Math.Min(far, t2);
            return near <= far;
        }
    }
}
