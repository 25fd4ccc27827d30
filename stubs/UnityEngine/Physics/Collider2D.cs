// Stand-in for the Unity engine: 2D colliders, contacts and ray hits.
using System.Collections.Generic;

namespace UnityEngine
{
    // World geometry of one collider piece: a circle (one point), a closed polygon or an open chain.
    // Segments are grouped in blocks with their own bounds so long paths are searched quickly.
    internal sealed class PhysShape
    {
        public const int Blk = 16;
        public Vector2[] w, l;
        public float r;
        public bool closed;
        public Vector2 min, max, prevC;
        public float[] bb = new float[0];

        public PhysShape(Vector2[] points, float radius, bool isClosed)
        {
            w = points;
            r = radius;
            closed = isClosed && points.Length > 2;
            Box();
        }

        public int Segs => w.Length < 2 ? 0 : closed ? w.Length : w.Length - 1;
        public int Blocks => (Segs + Blk - 1) / Blk;

        public void Box()
        {
            min = max = w[0];
            for (int i = 1; i < w.Length; i++)
            {
                min = Vector2.Min(min, w[i]);
                max = Vector2.Max(max, w[i]);
            }
            min -= new Vector2(r, r);
            max += new Vector2(r, r);
            int nb = Blocks, segs = Segs;
            if (bb.Length != nb * 4)
            {
                bb = new float[nb * 4];
            }
            for (int b = 0; b < nb; b++)
            {
                Vector2 lo = w[b * Blk], hi = lo;
                for (int i = b * Blk + 1; i <= Mathf.Min(b * Blk + Blk, segs); i++)
                {
                    lo = Vector2.Min(lo, w[i % w.Length]);
                    hi = Vector2.Max(hi, w[i % w.Length]);
                }
                bb[b * 4] = lo.x;
                bb[b * 4 + 1] = lo.y;
                bb[b * 4 + 2] = hi.x;
                bb[b * 4 + 3] = hi.y;
            }
        }

        public bool BlockNear(int b, float x0, float y0, float x1, float y1)
        {
            return bb[b * 4] <= x1 && bb[b * 4 + 2] >= x0 && bb[b * 4 + 1] <= y1 && bb[b * 4 + 3] >= y0;
        }

        public Vector2 Centroid()
        {
            Vector2 c = Vector2.zero;
            for (int i = 0; i < w.Length; i++)
            {
                c += w[i];
            }
            return c / w.Length;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                var list = new List<PhysShape>();
                StandInShapes(list);
                if (list.Count == 0)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Vector2 mn = list[0].min, mx = list[0].max;
                foreach (PhysShape s in list)
                {
                    mn = Vector2.Min(mn, s.min);
                    mx = Vector2.Max(mx, s.max);
                }
                Vector2 c = (mn + mx) / 2f;
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), mx - mn);
            }
        }

        internal abstract void StandInShapes(List<PhysShape> list);

        internal Vector2 StandInPoint(Vector2 p)
        {
            return transform.TransformPoint(new Vector3(p.x + offset.x, p.y + offset.y, 0f));
        }

        internal Vector2[] StandInPoints(Vector2[] points)
        {
            var w = new Vector2[points.Length];
            for (int i = 0; i < w.Length; i++)
            {
                w[i] = StandInPoint(points[i]);
            }
            return w;
        }

        internal float StandInScale()
        {
            Vector3 s = transform.lossyScale;
            return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override void StandInShapes(List<PhysShape> list)
        {
            float x = size.x / 2f, y = size.y / 2f;
            list.Add(new PhysShape(StandInPoints(new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) }), 0f, true));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override void StandInShapes(List<PhysShape> list)
        {
            list.Add(new PhysShape(new[] { StandInPoint(Vector2.zero) }, radius * StandInScale(), false));
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        private Vector2[] standInPoints = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
        public float edgeRadius { get; set; }
        public int pointCount => standInPoints.Length;

        public Vector2[] points
        {
            get { return (Vector2[])standInPoints.Clone(); }
            set { standInPoints = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        internal override void StandInShapes(List<PhysShape> list)
        {
            if (standInPoints.Length > 1)
            {
                list.Add(new PhysShape(StandInPoints(standInPoints), edgeRadius * StandInScale(), false));
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        private Vector2[][] paths = { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };

        public Vector2[] points
        {
            get { return GetPath(0); }
            set { SetPath(0, value); }
        }

        public int pathCount
        {
            get { return paths.Length; }
            set
            {
                var np = new Vector2[Mathf.Max(0, value)][];
                for (int i = 0; i < np.Length; i++)
                {
                    np[i] = i < paths.Length ? paths[i] : new Vector2[0];
                }
                paths = np;
            }
        }

        public Vector2[] GetPath(int index)
        {
            return index < paths.Length ? (Vector2[])paths[index].Clone() : new Vector2[0];
        }

        public void SetPath(int index, Vector2[] points)
        {
            if (index >= paths.Length)
            {
                pathCount = index + 1;
            }
            var np = (Vector2[][])paths.Clone();
            np[index] = points == null ? new Vector2[0] : (Vector2[])points.Clone();
            paths = np;
        }

        internal override void StandInShapes(List<PhysShape> list)
        {
            foreach (Vector2[] p in paths)
            {
                if (p.Length > 1)
                {
                    list.Add(new PhysShape(StandInPoints(p), 0f, true));
                }
            }
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    public class Collision2D
    {
        internal ContactPoint2D[] standInContacts;
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider != null ? collider.gameObject : null;
        public Transform transform => gameObject != null ? gameObject.transform : null;
        public ContactPoint2D[] contacts => (ContactPoint2D[])standInContacts.Clone();
        /// <summary>
        /// Collisions built by the stub's 2D step always carry exactly one contact point, so this
        /// is 1 there. Unity's Box2D contacts can report two points, for example a box resting flat
        /// on another.
        /// </summary>
        public int contactCount => standInContacts.Length;

        public ContactPoint2D GetContact(int index)
        {
            return standInContacts[index];
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => collider != null ? collider.transform : null;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
