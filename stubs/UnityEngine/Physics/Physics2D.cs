// Stand-in for the Unity engine: Physics2D settings, layer collision matrix, ray queries and 2D geometry.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Physics2D
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;
        private static readonly int[] ignoreMatrix = new int[32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                ignoreMatrix[layer1] |= 1 << layer2;
                ignoreMatrix[layer2] |= 1 << layer1;
            }
            else
            {
                ignoreMatrix[layer1] &= ~(1 << layer2);
                ignoreMatrix[layer2] &= ~(1 << layer1);
            }
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return (ignoreMatrix[layer1] & (1 << layer2)) != 0;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            List<RaycastHit2D> hits = Cast(origin, direction, distance, layerMask, minDepth, maxDepth);
            return hits.Count > 0 ? hits[0] : default(RaycastHit2D);
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            return Cast(origin, direction, distance, layerMask, minDepth, maxDepth).ToArray();
        }

        internal static void StandInReset()
        {
            gravity = new Vector2(0f, -9.81f);
            queriesHitTriggers = true;
            queriesStartInColliders = true;
            System.Array.Clear(ignoreMatrix, 0, 32);
            touches.Clear();
        }

        private static List<RaycastHit2D> Cast(Vector2 o, Vector2 dir, float max, int mask, float minDepth, float maxDepth)
        {
            var hits = new List<RaycastHit2D>();
            float dl = dir.magnitude;
            if (dl < 1e-9f || max < 0f)
            {
                return hits;
            }
            Vector2 d = dir / dl;
            var shapes = new List<PhysShape>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy || (mask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers))
                {
                    continue;
                }
                float z = c.transform.position.z;
                if (z < minDepth || z > maxDepth)
                {
                    continue;
                }
                shapes.Clear();
                c.StandInShapes(shapes);
                float best = float.PositiveInfinity;
                Vector2 bn = Vector2.zero;
                foreach (PhysShape s in shapes)
                {
                    RayShape(o, d, s, ref best, ref bn);
                }
                if (best <= max && !float.IsInfinity(best))
                {
                    hits.Add(new RaycastHit2D { collider = c, point = o + d * best, normal = bn, distance = best, fraction = float.IsInfinity(max) ? 0f : (max > 0f ? best / max : 0f) });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        private static void RayShape(Vector2 o, Vector2 d, PhysShape s, ref float best, ref Vector2 bn)
        {
            Vector2[] v = s.w;
            if (v.Length == 1)
            {
                Vector2 m = o - v[0];
                float b = Vector2.Dot(m, d), c = m.sqrMagnitude - s.r * s.r;
                if (c <= 0f)
                {
                    if (queriesStartInColliders && best > 0f)
                    {
                        best = 0f;
                        bn = -d;
                    }
                    return;
                }
                float disc = b * b - c;
                if (disc < 0f || b > 0f)
                {
                    return;
                }
                float t = -b - Mathf.Sqrt(disc);
                if (t < best)
                {
                    best = t;
                    bn = (o + d * t - v[0]).normalized;
                }
                return;
            }
            if (s.closed && Inside(o, s))
            {
                if (queriesStartInColliders && best > 0f)
                {
                    best = 0f;
                    bn = -d;
                }
                return;
            }
            // For polygons and chains the shape radius is not used, so an EdgeCollider2D's
            // edgeRadius does not thicken it for rays. In Unity, rays hit the rounded edge.
            int n = v.Length, segs = s.Segs;
            for (int blk = 0; blk < s.Blocks; blk++)
            {
                Vector2 e = o + d * Mathf.Min(best, 1e7f);
                if (!s.BlockNear(blk, Mathf.Min(o.x, e.x), Mathf.Min(o.y, e.y), Mathf.Max(o.x, e.x), Mathf.Max(o.y, e.y)))
                {
                    continue;
                }
                for (int i = blk * PhysShape.Blk; i < Mathf.Min(segs, blk * PhysShape.Blk + PhysShape.Blk); i++)
                {
                    Vector2 a = v[i], ab = v[(i + 1) % n] - a;
                    float den = Cross(d, ab);
                    if (Mathf.Abs(den) < 1e-12f)
                    {
                        continue;
                    }
                    float t = Cross(a - o, ab) / den, u = Cross(a - o, d) / den;
                    if (t >= 0f && u >= 0f && u <= 1f && t < best)
                    {
                        best = t;
                        Vector2 nn = new Vector2(-ab.y, ab.x).normalized;
                        bn = Vector2.Dot(nn, d) > 0f ? -nn : nn;
                    }
                }
            }
        }

        internal static float Cross(Vector2 a, Vector2 b)
        {
            return a.x * b.y - a.y * b.x;
        }

        internal static Vector2 Rot(Vector2 v, float th)
        {
            float c = Mathf.Cos(th), s = Mathf.Sin(th);
            return new Vector2(c * v.x - s * v.y, s * v.x + c * v.y);
        }

        private static bool Inside(Vector2 p, PhysShape s)
        {
            bool inside = false;
            Vector2[] v = s.w;
            for (int blk = 0; blk < s.Blocks; blk++)
            {
                if (!s.BlockNear(blk, p.x, p.y, float.PositiveInfinity, p.y))
                {
                    continue;
                }
                for (int i = blk * PhysShape.Blk; i < Mathf.Min(v.Length, blk * PhysShape.Blk + PhysShape.Blk); i++)
                {
                    Vector2 a = v[i], b = v[(i + 1) % v.Length];
                    if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }

        private static Vector2 Closest(Vector2 p, Vector2 a, Vector2 b, out float t)
        {
            Vector2 ab = b - a;
            float len2 = ab.sqrMagnitude;
            t = len2 > 1e-12f ? Vector2.Dot(p - a, ab) / len2 : 0f;
            return a + ab * Mathf.Clamp01(t);
        }

        private static Vector2 Nearest(Vector2 p, PhysShape s)
        {
            Vector2[] v = s.w;
            Vector2 best = v[0];
            float bd = float.PositiveInfinity;
            for (int blk = 0; blk < s.Blocks; blk++)
            {
                float dx = Mathf.Max(0f, Mathf.Max(s.bb[blk * 4] - p.x, p.x - s.bb[blk * 4 + 2]));
                float dy = Mathf.Max(0f, Mathf.Max(s.bb[blk * 4 + 1] - p.y, p.y - s.bb[blk * 4 + 3]));
                if (dx * dx + dy * dy >= bd)
                {
                    continue;
                }
                for (int i = blk * PhysShape.Blk; i < Mathf.Min(s.Segs, blk * PhysShape.Blk + PhysShape.Blk); i++)
                {
                    Vector2 q = Closest(p, v[i], v[(i + 1) % v.Length], out float t);
                    float d = (q - p).sqrMagnitude;
                    if (d < bd)
                    {
                        bd = d;
                        best = q;
                    }
                }
            }
            return best;
        }
    }
}
