// Stand-in for the Unity engine's 2D physics (not the engine): axis-aligned boxes, gravity,
// push-out from solid colliders and trigger messages, stepped by Engine every fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction, bounciness;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        // A kinematic body only follows its velocity.
        public bool isKinematic;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Force ? Engine.FixedStep : 1);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;

        internal virtual Vector2 Extents => default;
    }

    // Taken as the box around the circle.
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents => new(radius, radius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);

        internal override Vector2 Extents => size / 2;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new();

        // A collider on those layers that touches the circle, else null.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c =>
            {
                Vector2 center = c.transform.position, e = c.Extents;
                var closest = new Vector2(Mathf.Clamp(point.x, center.x - e.x, center.x + e.x), Mathf.Clamp(point.y, center.y - e.y, center.y + e.y));
                return (layerMask & 1 << c.gameObject.layer) != 0 && Vector2.Distance(point, closest) <= radius;
            });

        static List<Collider2D> Colliders() => Engine.objects.SelectMany(g => g.GetComponents<Collider2D>()).ToList();

        // How far a must move along each axis to leave b; null where they don't overlap.
        static Vector2? Overlap(Collider2D a, Collider2D b)
        {
            Vector2 d = a.transform.position - b.transform.position, reach = a.Extents + b.Extents;
            float x = reach.x - Math.Abs(d.x), y = reach.y - Math.Abs(d.y);
            return x > 0 && y > 0 ? new Vector2(Math.Sign(d.x) * x, Math.Sign(d.y) * y) : null;
        }

        internal static void Step()
        {
            var colliders = Colliders();
            foreach (var body in Engine.objects.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                if (!body.isKinematic) body.velocity += new Vector2(0, -9.81f * body.gravityScale * Engine.FixedStep);
                body.transform.position += (Vector3)(body.velocity * Engine.FixedStep);
                var own = body.GetComponent<Collider2D>();
                if (body.isKinematic || own == null || own.isTrigger) continue;
                // Pushed out of solid colliders along the shorter way, losing its speed into them.
                foreach (var solid in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                {
                    if (Overlap(own, solid) is not { } push) continue;
                    if (Math.Abs(push.x) < Math.Abs(push.y))
                    {
                        body.transform.position += new Vector3(push.x, 0, 0);
                        if (body.velocity.x * push.x < 0) body.velocity.x = 0;
                    }
                    else
                    {
                        body.transform.position += new Vector3(0, push.y, 0);
                        if (body.velocity.y * push.y < 0) body.velocity.y = 0;
                    }
                }
            }

            // A trigger that starts to touch a collider, one of the two with a body, tells both objects.
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (Overlap(a, b) == null || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching = now;
        }
    }
}
