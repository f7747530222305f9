// Stand-in for the Unity engine's Physics2D: queries against the enabled 2D colliders of active objects (no simulation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 1 << 2;

        public static Vector2 gravity = new Vector2(0f, -9.81f);
        static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> ignored = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        // Hits in order: nearest along the ray; at the same distance (e.g. a point query), smallest z first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.Cast(origin, dir, distance);
                if (t < 0f || t > distance) continue;
                // The normal is always the reversed ray direction here, not the surface normal at
                // the hit point that Unity gives.
                hits.Add(new RaycastHit2D {
                    collider = c, point = origin + dir * t, distance = t, normal = -dir,
                    fraction = float.IsInfinity(distance) ? 0f : t / Math.Max(distance, 1e-6f) });
            }
            hits.Sort((a, b) => a.distance != b.distance ? a.distance.CompareTo(b.distance)
                                : a.collider.transform.position.z.CompareTo(b.collider.transform.position.z));
            return hits.ToArray();
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(point, Vector2.zero, Mathf.Infinity, layerMask).collider;
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add(Pair(a, b)); } else { ignored.Remove(Pair(a, b)); }
        }

        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return ignored.Contains(Pair(a, b)); }

        static KeyValuePair<Collider2D, Collider2D> Pair(Collider2D a, Collider2D b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? new KeyValuePair<Collider2D, Collider2D>(a, b) : new KeyValuePair<Collider2D, Collider2D>(b, a);
        }

        // For Host.Reset.
        internal static void ResetState() { ignored.Clear(); gravity = new Vector2(0f, -9.81f); }
    }
}
