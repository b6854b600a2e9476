// Stand-in for the Unity engine (not Unity): 2D bodies and colliders, with no simulation of gravity
// or collisions; the host reports contacts through SendMessage as Unity's physics would.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        Vector2 force;

        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity += force / mass;
            else
                this.force += force;
        }

        /// <summary>
        /// One physics step: the forces added since the last one, then the move by the velocity.
        /// </summary>
        internal void Step(float step)
        {
            velocity += force / mass * step;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * step);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }

    public class PlatformEffector2D : Component
    {
    }

    /// <summary>
    /// A contact with another object, made by the host.
    /// </summary>
    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider2D>();
        }

        public GameObject gameObject { get; }

        public Collider2D collider { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "Ground" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        /// <summary>
        /// Hits the first active BoxCollider2D, on a layer of the mask, that the ray crosses.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            foreach (var box in Engine.objects.Where(o => o.live && (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<BoxCollider2D>()))
            {
                Vector2 center = (Vector2)box.transform.position + box.offset, half = box.size / 2f;
                float near = 0f, far = distance;
                bool Crosses(float o, float dir, float c, float h)
                {
                    if (dir == 0f)
                        return Math.Abs(o - c) <= h;
                    float t1 = (c - h - o) / dir, t2 = (c + h - o) / dir;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    return near <= far;
                }
                if (Crosses(origin.x, d.x, center.x, half.x) && Crosses(origin.y, d.y, center.y, half.y))
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }
    }
}
