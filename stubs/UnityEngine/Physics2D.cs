// Stand-in for Unity's 2D physics, plainly: overlapping boxes get trigger messages; a dynamic body falls until it touches a collider.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual (Vector2 min, Vector2 max) Box => (transform.position, transform.position);
        public bool OverlapPoint(Vector2 point) { var b = Box; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override (Vector2 min, Vector2 max) Box
        {
            get
            {
                var s = transform.lossyScale;
                var half = new Vector2(Mathf.Abs(size.x * s.x) / 2, Mathf.Abs(size.y * s.y) / 2);
                Vector2 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
                return (c - half, c + half);
            }
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public sealed class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> mTouching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> mContacts = new HashSet<(Collider2D, Collider2D)>();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var p = a.Box; var q = b.Box;
            return p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y;
        }

        static void Send(Collider2D to, string message, object arg)
        {
            foreach (var b in to.gameObject.mComponents.OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled) Engine.Call(b, message, arg);
        }

        internal static void Step()
        {
            var colliders = Engine.AllObjects().Where(g => g.activeInHierarchy && Engine.Live(g))
                .SelectMany(g => g.mComponents.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            float dt = Time.fixedDeltaTime;

            // Only Dynamic bodies with gravityScale above zero move, so a Kinematic body or one
            // with zero gravity stays still whatever its velocity, unlike in Unity.
            foreach (var body in colliders.Select(c => c.GetComponent<Rigidbody2D>()).Where(r => r != null && r.bodyType == RigidbodyType2D.Dynamic && r.gravityScale > 0).Distinct().ToList())
            {
                var me = body.GetComponent<Collider2D>();
                var before = body.transform.position;
                body.velocity = body.velocity + gravity * (body.gravityScale * dt);
                body.transform.position = before + (Vector3)(body.velocity * dt);
                var hits = colliders.Where(o => o != me && !o.isTrigger && !me.isTrigger && Overlap(me, o)).ToList();
                if (hits.Count == 0) continue;
                // A hit puts the body back and zeroes all its velocity, with no sliding or bounce.
                // Collisions send only OnCollisionEnter2D, never the Stay or Exit messages Unity
                // sends.
                body.transform.position = before;
                body.velocity = Vector2.zero;
                foreach (var other in hits)
                    if (mContacts.Add((me, other)))
                    {
                        Send(me, "OnCollisionEnter2D", new Collision2D { collider = other });
                        Send(other, "OnCollisionEnter2D", new Collision2D { collider = me });
                    }
            }
            mContacts.RemoveWhere(p => !p.Item1 || !p.Item2 || !p.Item1.enabled || !p.Item2.enabled || !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);

            var now = new HashSet<(Collider2D, Collider2D)>();
            // Trigger messages go to any overlapping pair that has a trigger, even when neither
            // has a Rigidbody2D, whereas Unity needs one on at least one of them.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now)
            {
                var message = mTouching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                if (a && b && a.enabled && b.enabled) { Send(a, message, b); Send(b, message, a); }
            }
            foreach (var (a, b) in mTouching.Where(p => !now.Contains(p)).ToList())
                if (a && b) { Send(a, "OnTriggerExit2D", b); Send(b, "OnTriggerExit2D", a); }
            mTouching = now;
        }
    }
}
