// Stand-in for the Unity engine: 3D colliders (as boxes) and Physics raycasts against their bounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 dir;
        public Vector3 origin { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 direction
        {
            get { return dir; }
            set { dir = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + dir * distance;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal Bounds StandInBox(Vector3 center, Vector3 size)
        {
            var b = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => StandInBox(center, size);
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static bool queriesHitTriggers { get; set; } = true;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero)
            {
                return hits.ToArray();
            }
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers))
                {
                    continue;
                }
                // The ray is tested against the collider's world axis-aligned bounds, so a rotated
                // BoxCollider is hit as its enclosing box. Unity tests the oriented box itself.
                if (RayBox(origin, d, c.bounds, out float t, out Vector3 n) && t <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, point = origin + d * t, normal = n, distance = t });
                }
            }
            // Hits are sorted nearest first here, while Unity's RaycastAll promises no order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        private static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 n)
        {
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            Vector3 mn = b.min, mx = b.max;
            float[] lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            n = Vector3.zero;
            t = 0f;
            for (int k = 0; k < 3; k++)
            {
                if (Mathf.Abs(ds[k]) < 1e-9f)
                {
                    if (os[k] < lo[k] || os[k] > hi[k])
                    {
                        return false;
                    }
                    continue;
                }
                float a = (lo[k] - os[k]) / ds[k], c = (hi[k] - os[k]) / ds[k];
                if (Mathf.Min(a, c) > enter)
                {
                    enter = Mathf.Min(a, c);
                    float s = ds[k] > 0f ? -1f : 1f;
                    n = new Vector3(k == 0 ? s : 0f, k == 1 ? s : 0f, k == 2 ? s : 0f);
                }
                exit = Mathf.Min(exit, Mathf.Max(a, c));
            }
            t = enter;
            return enter <= exit && enter >= 0f;
        }
    }
}
