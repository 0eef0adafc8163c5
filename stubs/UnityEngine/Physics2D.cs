// Stand-in for Unity's 2D physics: Rigidbody2D, Collider2D/CircleCollider2D, Collision2D and the physics step
// (bodies move, then pairs of colliders that begin to touch get OnTriggerEnter2D / OnCollisionEnter2D).
// Plain: the only collision response is a dynamic body pushed out of a static collider; no rotation dynamics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse = 1
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }

        // An impulse changes the velocity at once.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;

        // A kinematic body keeps its velocity (no gravity); a dynamic one falls at 9.81 * gravityScale.
        internal void Move(float dt)
        {
            if (!isKinematic) velocity += new Vector2(0f, -9.81f * gravityScale) * dt;
            transform.position = transform.position + (Vector3)(velocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        // The radius grows with the larger of the object's world x/y scale, as Unity's does.
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public sealed class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }

        // The other object.
        public GameObject gameObject { get; }
    }

    internal static class Physics2DWorld
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            var bodies = new List<Rigidbody2D>();
            var colliders = new List<CircleCollider2D>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody2D rb) bodies.Add(rb);
                    else if (c is CircleCollider2D col && col.enabled) colliders.Add(col);
                }
            }

            // Centres before the bodies move, so a fast body is tested along its path (no tunnelling).
            var before = new Vector2[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) before[i] = colliders[i].transform.position;
            foreach (Rigidbody2D rb in bodies) rb.Move(dt);
            var after = new Vector2[colliders.Count];
            for (int i = 0; i < colliders.Count; i++) after[i] = colliders[i].transform.position;

            // Pairs touching now; those not touching in the last step have just begun to.
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject) continue;
                    float reach = a.WorldRadius + b.WorldRadius;
                    if (!PathsMeet(before[i] - before[j], after[i] - after[j], reach)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) begun.Add((a, b));
                    Separate(a, b);
                }
            }
            touching = now;

            foreach ((Collider2D a, Collider2D b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a.gameObject, "OnTriggerEnter2D", b);
                    Tell(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Tell(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    Tell(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        }

        // A dynamic body (not kinematic) touching a collider with no dynamic body, neither a trigger, is pushed back
        // out along the contact normal and loses its velocity into the surface: no bounce, no friction.
        static void Separate(CircleCollider2D a, CircleCollider2D b)
        {
            if (a.isTrigger || b.isTrigger) return;
            Rigidbody2D ra = Dynamic(a), rb = Dynamic(b);
            if (ra != null && rb == null) PushOut(ra, a, b);
            else if (rb != null && ra == null) PushOut(rb, b, a);
        }

        static Rigidbody2D Dynamic(Collider2D c)
        {
            Rigidbody2D rb = c.gameObject.GetComponent<Rigidbody2D>();
            return rb != null && !rb.isKinematic ? rb : null;
        }

        static void PushOut(Rigidbody2D body, CircleCollider2D mine, CircleCollider2D surface)
        {
            Vector2 offset = (Vector2)mine.transform.position - (Vector2)surface.transform.position;
            float distance = offset.magnitude, reach = mine.WorldRadius + surface.WorldRadius;
            if (distance >= reach || distance == 0f) return;
            Vector2 normal = offset / distance;
            body.transform.position = body.transform.position + (Vector3)(normal * (reach - distance));
            float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
            if (into < 0f) body.velocity -= normal * into;
        }

        // Whether the offset between two centres, moving straight from 'from' to 'to', comes within 'reach' of zero.
        static bool PathsMeet(Vector2 from, Vector2 to, float reach)
        {
            Vector2 d = to - from;
            float len2 = d.x * d.x + d.y * d.y;
            float t = len2 == 0f ? 0f : Math.Max(0f, Math.Min(1f, -(from.x * d.x + from.y * d.y) / len2));
            return (from + d * t).magnitude <= reach;
        }

        // The message goes to the enabled scripts of an object still active (an earlier message may have changed that).
        static void Tell(GameObject go, string message, object argument)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled) Engine.Call(mb, message, argument);
        }
    }
}
