// A plain stand-in of Unity's 2D physics (axis-aligned boxes, no rotation or scale): not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Static }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        private RigidbodyType2D type;
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public PhysicsMaterial2D sharedMaterial { get; set; }

        public RigidbodyType2D bodyType
        {
            get => type;
            set { type = value; if (value == RigidbodyType2D.Static) velocity = default; }
        }
    }

    public class Collider2D : Behaviour
    {
        private static int count;
        internal readonly int id = ++count;
        public bool isTrigger { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        /// <summary>Stand-in only: the box's size, as the scene would set it.</summary>
        public Vector2 size { get; set; } = new Vector2(1, 1);
        /// <summary>
        /// Bounds centre on the transform with the set size alone, ignoring offset, scale and
        /// rotation, which Unity applies.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class BoxCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }
    public class CompositeCollider2D : Collider2D { }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 normal;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D, bool)> contacts = new();
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        private static List<Collider2D> Colliders() =>
            GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider2D>().Where(c => c.enabled).ToList();

        private static bool Dynamic(GameObject o) => o.GetComponent<Rigidbody2D>()?.bodyType == RigidbodyType2D.Dynamic;

        private static float Overlap(float aMin, float aMax, float bMin, float bMax) => Math.Min(aMax, bMax) - Math.Max(aMin, bMin);

        internal static void Step()
        {
            var colliders = Colliders();
            foreach (var body in GameObject.all.Where(o => o.activeInHierarchy && Dynamic(o)).Select(o => o.GetComponent<Rigidbody2D>()).ToList())
            {
                // Each dynamic body gets gravity, then moves, and any overlap with a solid
                // collider is undone along its shallower axis with that velocity part zeroed;
                // materials, bounce and friction play no part, unlike Unity's solver.
                body.velocity += gravity * body.gravityScale * Time.fixedDeltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                foreach (var own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (var other in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger))
                    {
                        Bounds a = own.bounds, b = other.bounds;
                        float x = Overlap(a.min.x, a.max.x, b.min.x, b.max.x), y = Overlap(a.min.y, a.max.y, b.min.y, b.max.y);
                        if (x <= 0 || y <= 0) continue;
                        var v = body.velocity;
                        if (x < y) { body.transform.position += new Vector3(a.center.x < b.center.x ? -x : x, 0); v.x = 0; }
                        else { body.transform.position += new Vector3(0, a.center.y < b.center.y ? -y : y); v.y = 0; }
                        body.velocity = v;
                    }
            }

            var now = new HashSet<(Collider2D, Collider2D, bool)>();
            foreach (var a in colliders)
                foreach (var b in colliders)
                {
                    if (a.id >= b.id || a.gameObject == b.gameObject || !Dynamic(a.gameObject) && !Dynamic(b.gameObject)) continue;
                    Bounds p = a.bounds, q = b.bounds;
                    if (Overlap(p.min.x, p.max.x, q.min.x, q.max.x) >= -1e-3f && Overlap(p.min.y, p.max.y, q.min.y, q.max.y) >= -1e-3f)
                        now.Add((a, b, a.isTrigger || b.isTrigger));
                }
            foreach (var pair in contacts.Except(now).ToList()) Notify(pair, "Exit");
            foreach (var pair in now.Except(contacts).ToList()) Notify(pair, "Enter");
            contacts = now;
        }

        private static void Notify((Collider2D a, Collider2D b, bool trigger) pair, string phase)
        {
            Deliver(pair.a, pair.b, pair.trigger, phase);
            Deliver(pair.b, pair.a, pair.trigger, phase);
        }

        private static void Deliver(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (!self.gameObject) return;
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (behaviour) behaviour.Send(trigger ? $"OnTrigger{phase}2D" : $"OnCollision{phase}2D", trigger ? other : new Collision2D(other));
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue, length = direction.magnitude;
            float[] o = { origin.x, origin.y }, d = { direction.x / length, direction.y / length };
            foreach (var collider in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Bounds bounds = collider.bounds;
                float[] min = { bounds.min.x, bounds.min.y }, max = { bounds.max.x, bounds.max.y };
                // A collider holding the origin is skipped, whereas Unity by default reports it
                // (Physics2D.queriesStartInColliders).
                if (o[0] >= min[0] && o[0] <= max[0] && o[1] >= min[1] && o[1] <= max[1]) continue;
                float enter = 0, exit = distance;
                var normal = new Vector2();
                for (int axis = 0; axis < 2 && enter <= exit; axis++)
                {
                    if (Math.Abs(d[axis]) < 1e-9f)
                    {
                        if (o[axis] < min[axis] || o[axis] > max[axis]) exit = -1;
                        continue;
                    }
                    float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                    if (Math.Min(t1, t2) > enter)
                    {
                        enter = Math.Min(t1, t2);
                        normal = axis == 0 ? new Vector2(-Math.Sign(d[0]), 0) : new Vector2(0, -Math.Sign(d[1]));
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit2D { collider = collider, normal = normal };
                }
            }
            return hit;
        }

        /// <summary>
        /// Only the ray origin's x and y are tested and the last matching collider wins, not the
        /// nearest along the ray as in Unity.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray) => new RaycastHit2D
        {
            collider = Colliders().LastOrDefault(c => ray.origin.x >= c.bounds.min.x && ray.origin.x <= c.bounds.max.x && ray.origin.y >= c.bounds.min.y && ray.origin.y <= c.bounds.max.y)
        };
    }
}
