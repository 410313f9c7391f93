// A plain stand-in for the Unity engine, written from the calls of the scripts in src/; it is not
// Unity. Vectors and a 2D physics of boxes: gravity, resting on the ground, and contact messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    /// <summary>A box centred on its object, as large as the absolute localScale.</summary>
    public class Collider2D : Component
    {
        public bool isTrigger;

        /// <summary>
        /// Collider2D is a concrete box sized by the absolute scale here. In Unity it is abstract,
        /// and a box comes from BoxCollider2D with its own size.
        /// </summary>
        internal Vector2 Half => new Vector2(Math.Abs(transform.localScale.x) / 2, Math.Abs(transform.localScale.y) / 2);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contacts = new();

        /// <summary>A collider within radius of the point, or null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c =>
            {
                Vector2 q = c.transform.position, h = c.Half;
                float dx = Math.Max(Math.Abs(point.x - q.x) - h.x, 0), dy = Math.Max(Math.Abs(point.y - q.y) - h.y, 0);
                return dx * dx + dy * dy <= radius * radius;
            });

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < a.Half.x + b.Half.x && Math.Abs(p.y - q.y) < a.Half.y + b.Half.y;
        }

        /// <summary>Moves the bodies (mass 1), rests falling ones on the ground (a solid collider
        /// with no body), then sends the contacts that begin in this step.</summary>
        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                var v = body.velocity + new Vector2(body.force.x * Time.deltaTime, (body.force.y - 9.81f * body.gravityScale) * Time.deltaTime);
                body.force = default;
                var t = body.transform;
                t.position += new Vector3(v.x * Time.deltaTime, v.y * Time.deltaTime);
                var box = body.GetComponent<Collider2D>();
                // This is the only collision response here: a body that is not rising is set on
                // top of a solid collider that has no body. Bodies pass through each other, unlike
                // in Unity.
                foreach (var ground in colliders)
                    if (box && v.y <= 0 && !ground.isTrigger && !ground.GetComponent<Rigidbody2D>() && Overlap(box, ground))
                    {
                        t.position = new Vector3(t.position.x, ground.transform.position.y + ground.Half.y + box.Half.y, t.position.z);
                        v.y = 0;
                    }
                body.velocity = v;
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Contacts start for any two overlapping colliders, even with no Rigidbody2D,
                    // which Unity requires on one of them; no Exit or Stay messages are ever sent.
                    if (!Overlap(a, b) || !now.Add((a, b)) || contacts.Contains((a, b)))
                        continue;
                    foreach (var (me, other) in new[] { (a, b), (b, a) })
                        foreach (var m in me.gameObject.components.OfType<MonoBehaviour>().ToList())
                            if (a.isTrigger || b.isTrigger)
                                Engine.Send(m, "OnTriggerEnter2D", other);
                            else
                                Engine.Send(m, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                }
            contacts = now;
        }
    }
}
