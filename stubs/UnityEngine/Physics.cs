// Stand-in for the Unity engine (not on these machines): 2D physics with axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 half { get; }
        internal Vector2 center => transform.position;
        internal bool hasBody => GetComponent<Rigidbody2D>();

        // How far the point lies outside the box, 0 inside or on its edge.
        internal float Distance(Vector2 p)
        {
            float dx = Math.Max(Math.Abs(p.x - center.x) - half.x, 0), dy = Math.Max(Math.Abs(p.y - center.y) - half.y, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        // How far the two boxes overlap along x and y; negative is a gap.
        internal Vector2 Overlap(Collider2D other) =>
            new Vector2(half.x + other.half.x - Math.Abs(center.x - other.center.x), half.y + other.half.y - Math.Abs(center.y - other.center.y));
    }

    /// <summary>
    /// A box of size centred on its object's position; rotation is ignored.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half => size * 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        // Layer 2, "Ignore Raycast", is skipped by OverlapPoint and Raycast.
        static IEnumerable<Collider2D> Queried() => Colliders().Where(c => c.gameObject.layer != 2);

        public static Collider2D OverlapPoint(Vector2 point) => Queried().FirstOrDefault(c => c.Distance(point) == 0);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => ((1 << c.gameObject.layer) & layerMask) != 0 && c.Distance(point) <= radius);

        /// <summary>
        /// The nearest collider the ray meets within distance; a ray starting inside one meets it.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = distance;
            foreach (Collider2D c in Queried())
            {
                float enter = 0, exit = distance;
                if (Slab(origin.x, direction.x, c.center.x, c.half.x, ref enter, ref exit)
                    && Slab(origin.y, direction.y, c.center.y, c.half.y, ref enter, ref exit) && enter <= nearest)
                {
                    nearest = enter;
                    hit.collider = c;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float center, float half, ref float enter, ref float exit)
        {
            if (direction == 0) return Math.Abs(origin - center) <= half;
            float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>
        /// Moves each body by gravity and velocity, pushes it out of solid boxes without a body,
        /// then sends the trigger and collision callbacks of the contacts that began, stayed and ended.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b).ToList())
            {
                body.velocity = body.velocity + gravity * (body.gravityScale * dt);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                // Here a body is blocked only by colliders that have no body, so two bodies pass
                // through each other. Unity would resolve two dynamic bodies against each other.
                foreach (Collider2D own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                    foreach (Collider2D solid in colliders.Where(c => !c.isTrigger && !c.hasBody))
                        PushOut(body, own, solid);
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 overlap = a.Overlap(b);
                    if (a.gameObject != b.gameObject && (a.hasBody || b.hasBody) && overlap.x >= -0.01f && overlap.y >= -0.01f) now.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in now)
                Send(a, b, contacts.Contains((a, b)) ? "Stay" : "Enter");
            foreach ((Collider2D a, Collider2D b) in contacts.Where(p => !now.Contains(p)).ToList())
                Send(a, b, "Exit");
            contacts = now;
        }

        static void PushOut(Rigidbody2D body, Collider2D own, Collider2D solid)
        {
            Vector2 overlap = own.Overlap(solid);
            if (overlap.x <= 0 || overlap.y <= 0) return;
            Vector3 p = body.transform.position;
            if (overlap.x < overlap.y)
            {
                p.x += own.center.x < solid.center.x ? -overlap.x : overlap.x;
                body.velocity.x = 0;
            }
            else
            {
                p.y += own.center.y < solid.center.y ? -overlap.y : overlap.y;
                body.velocity.y = 0;
            }
            body.transform.position = p;
        }

        static void Send(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase + "2D", b);
                b.gameObject.SendMessage("OnTrigger" + phase + "2D", a);
            }
            else if (phase == "Enter")
            {
                // Solid contacts send only OnCollisionEnter2D here. Unity also sends
                // OnCollisionStay2D and OnCollisionExit2D.
                a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}
