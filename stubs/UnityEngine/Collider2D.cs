// Stand-in for the Unity engine's 2D colliders: shapes in the object's space, tested by Physics2D queries (no simulation).
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // The Rigidbody2D on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public bool OverlapPoint(Vector2 point) { return Cast(point, Vector2.zero, 0f) == 0f; }

        // Distance along the (normalised) direction at which the shape is first met,
        // 0 if the origin is inside, negative if it is not met within maxDistance.
        internal virtual float Cast(Vector2 origin, Vector2 dir, float maxDistance) { return -1f; }

        internal Vector2 ToLocal(Vector2 p)
        {
            Vector3 l = transform.InverseTransformPoint(new Vector3(p.x, p.y, transform.position.z));
            return new Vector2(l.x, l.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override float Cast(Vector2 origin, Vector2 dir, float maxDistance)
        {
            // Slab test in the object's space; the local segment keeps the world fraction.
            Vector2 a = ToLocal(origin) - offset;
            Vector2 b = ToLocal(origin + dir * (float.IsInfinity(maxDistance) ? 1e6f : maxDistance)) - offset;
            float tMin = 0f, tMax = 1f;
            for (int i = 0; i < 2; i++)
            {
                float h = Math.Abs(size[i]) / 2f, d = b[i] - a[i];
                if (Math.Abs(d) < 1e-9f) { if (a[i] < -h || a[i] > h) return -1f; continue; }
                float t1 = (-h - a[i]) / d, t2 = (h - a[i]) / d;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return -1f;
            }
            return tMin * (float.IsInfinity(maxDistance) ? 1e6f : maxDistance);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        Vector2 WorldCenter { get { return transform.TransformPoint(new Vector3(offset.x, offset.y, 0f)); } }
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

        internal override float Cast(Vector2 origin, Vector2 dir, float maxDistance)
        {
            Vector2 m = origin - WorldCenter;
            float r = WorldRadius, c = Vector2.Dot(m, m) - r * r;
            if (c <= 0f) return 0f;
            float b = Vector2.Dot(m, dir), disc = b * b - c;
            if (b > 0f || disc < 0f || dir == Vector2.zero) return -1f;
            float t = -b - (float)Math.Sqrt(disc);
            return t <= maxDistance ? t : -1f;
        }
    }
}
