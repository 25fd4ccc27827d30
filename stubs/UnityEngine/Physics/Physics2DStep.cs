// Stand-in for the Unity engine: the plain 2D solver run each fixed step (position-based), and contact messages.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Physics2D
    {
        private const int SubSteps = 4;
        private const float ContactMargin = 0.01f;
        // Box2D moves an overlap out by at most this much per step, in position only.
        private const float MaxCorrection = 0.2f;

        private sealed class PBody
        {
            public Rigidbody2D rb;
            public bool dyn, moving;
            public int depth;
            public Vector3 pos0, euler;
            public Vector2 x, x0, v, com;
            public float th, th0, w, invM, invI;
            public List<PCol> cols = new List<PCol>();

            public void Sync()
            {
                foreach (PCol c in cols)
                {
                    foreach (PhysShape s in c.shapes)
                    {
                        for (int i = 0; i < s.w.Length; i++)
                        {
                            s.w[i] = x + Rot(s.l[i], th);
                        }
                        s.Box();
                    }
                }
            }
        }

        private sealed class PCol
        {
            public Collider2D c;
            public PBody b;
            public List<PhysShape> shapes = new List<PhysShape>();
            public int index, layer;
            public bool trigger;
            public float friction, bounce;
        }

        private struct Contact
        {
            public PBody a, b;
            public Vector2 ra, rb, n;
            public float lambda, vn0, mu, e;
        }

        private sealed class PJoint
        {
            public AnchoredJoint2D j;
            public PBody a, b;
            public Vector2 la, lb;
        }

        private struct PairKey : System.IEquatable<PairKey>
        {
            public object a, b;

            public bool Equals(PairKey o)
            {
                return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b);
            }
        }

        private sealed class Touch
        {
            public Collider2D a, b;
            public Rigidbody2D ra, rb;
            public bool trigger, seen, fresh;
            public Vector2 p, n, relV;
        }

        private static readonly Dictionary<PairKey, Touch> touches = new Dictionary<PairKey, Touch>();
        private static readonly List<Contact> contacts = new List<Contact>();
        private static readonly HashSet<PairKey> jointed = new HashSet<PairKey>();
        // Pairs the solver pushed apart this step: they touched, even if no longer within the margin at Detect.
        private static readonly Dictionary<PairKey, Touch> solved = new Dictionary<PairKey, Touch>();
        private static PCol curCa, curCb;
        private static float curMu, curE, hitDepth, curH;
        private static bool detecting;
        private static Vector2 hitP, hitN;

        internal static void StandInStep(float dt)
        {
            if (dt <= 0f)
            {
                return;
            }
            var bodies = new List<PBody>();
            var map = new Dictionary<Rigidbody2D, PBody>();
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (rb == null || !rb.simulated || !rb.gameObject.activeInHierarchy)
                {
                    continue;
                }
                var b = new PBody { rb = rb, dyn = rb.bodyType == RigidbodyType2D.Dynamic, moving = rb.bodyType != RigidbodyType2D.Static };
                for (Transform p = rb.transform.parent; p != null; p = p.parent)
                {
                    b.depth++;
                }
                map[rb] = b;
                bodies.Add(b);
            }
            if (bodies.Count == 0 && touches.Count == 0)
            {
                return;
            }
            bodies.Sort((p, q) => p.depth.CompareTo(q.depth));
            solved.Clear();
            List<PCol> cols = Gather(map);
            foreach (PBody b in bodies)
            {
                Setup(b);
            }
            List<PJoint> joints = Joints(map);
            float h = curH = dt / SubSteps;
            for (int step = 0; step < SubSteps; step++)
            {
                foreach (PBody b in bodies)
                {
                    Predict(b, h);
                }
                contacts.Clear();
                foreach (PJoint j in joints)
                {
                    SolveJoint(j);
                }
                Solve(cols);
                foreach (PBody b in bodies)
                {
                    if (b.dyn)
                    {
                        b.v = (b.x - b.x0) / h;
                        b.w = (b.th - b.th0) / h;
                    }
                }
                foreach (Contact k in contacts)
                {
                    VelocityPass(k, h);
                }
                foreach (PJoint j in joints)
                {
                    Motor(j, h);
                }
            }
            foreach (PBody b in bodies)
            {
                Finish(b);
            }
            Detect(cols);
        }

        private static List<PCol> Gather(Dictionary<Rigidbody2D, PBody> map)
        {
            var list = new List<PCol>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                var pc = new PCol { c = c, layer = c.gameObject.layer, trigger = c.isTrigger };
                Rigidbody2D rb = c.attachedRigidbody;
                if (rb != null && !map.TryGetValue(rb, out pc.b))
                {
                    continue;
                }
                c.StandInShapes(pc.shapes);
                if (pc.shapes.Count == 0)
                {
                    continue;
                }
                PhysicsMaterial2D m = c.sharedMaterial;
                pc.friction = m != null ? m.friction : 0.4f;
                pc.bounce = m != null ? m.bounciness : 0f;
                pc.index = list.Count;
                pc.b?.cols.Add(pc);
                list.Add(pc);
            }
            return list;
        }

        private static void Setup(PBody b)
        {
            Rigidbody2D rb = b.rb;
            Transform t = rb.transform;
            b.pos0 = t.position;
            b.euler = t.eulerAngles;
            b.th = b.euler.z * Mathf.Deg2Rad;
            b.v = b.moving ? rb.velocity : Vector2.zero;
            b.w = b.moving ? rb.angularVelocity * Mathf.Deg2Rad : 0f;
            Vector2 o = b.pos0, mn = Vector2.zero, mx = Vector2.zero;
            bool any = false;
            foreach (PCol c in b.cols)
            {
                foreach (PhysShape s in c.shapes)
                {
                    s.l = new Vector2[s.w.Length];
                    for (int i = 0; i < s.w.Length; i++)
                    {
                        s.l[i] = Rot(s.w[i] - o, -b.th);
                        Vector2 lo = s.l[i] - new Vector2(s.r, s.r), hi = s.l[i] + new Vector2(s.r, s.r);
                        mn = any ? Vector2.Min(mn, lo) : lo;
                        mx = any ? Vector2.Max(mx, hi) : hi;
                        any = true;
                    }
                }
            }
            // The centre of mass is the middle of the local bounds of all shapes, unlike Unity,
            // which uses the area-weighted centroid. For an L-shaped polygon the two differ.
            b.com = (mn + mx) / 2f;
            Vector2 ext = any ? (mx - mn) / 2f : new Vector2(0.5f, 0.5f);
            foreach (PCol c in b.cols)
            {
                foreach (PhysShape s in c.shapes)
                {
                    for (int i = 0; i < s.l.Length; i++)
                    {
                        s.l[i] -= b.com;
                    }
                }
            }
            b.x = o + Rot(b.com, b.th);
            float m = Mathf.Max(rb.mass, 0.0001f);
            // Inertia treats the body as a solid box with the bounds' half-extents. For a 2 by 1
            // box of mass 3 that is 3 * (1 + 0.25) / 3 = 1.25, as in Unity. A circle of radius r
            // gets 2/3 m r squared, where Unity gives m r squared / 2.
            float inertia = m * Mathf.Max(ext.sqrMagnitude, 0.0001f) / 3f;
            b.invM = b.dyn ? 1f / m : 0f;
            b.invI = b.dyn && !rb.freezeRotation ? 1f / inertia : 0f;
            b.w += rb.standInAngularImpulse * b.invI;
            rb.standInAngularImpulse = 0f;
        }

        private static List<PJoint> Joints(Dictionary<Rigidbody2D, PBody> map)
        {
            jointed.Clear();
            var list = new List<PJoint>();
            foreach (Joint2D j in Object.FindObjectsOfType<Joint2D>())
            {
                var aj = j as AnchoredJoint2D;
                PBody a, b = null;
                Rigidbody2D own = j != null ? j.GetComponent<Rigidbody2D>() : null;
                if (aj == null || !j.enabled || !j.gameObject.activeInHierarchy || own == null || !map.TryGetValue(own, out a))
                {
                    continue;
                }
                Rigidbody2D other = j.connectedBody;
                if (other != null && !map.TryGetValue(other, out b))
                {
                    continue;
                }
                Vector2 wa = j.transform.TransformPoint(aj.anchor);
                if (aj.autoConfigureConnectedAnchor && !aj.standInConfigured)
                {
                    aj.connectedAnchor = other != null ? (Vector2)other.transform.InverseTransformPoint(wa) : wa;
                    aj.standInConfigured = true;
                }
                Vector2 wb = other != null ? (Vector2)other.transform.TransformPoint(aj.connectedAnchor) : aj.connectedAnchor;
                list.Add(new PJoint { j = aj, a = a, b = b, la = Rot(wa - a.x, -a.th), lb = b != null ? Rot(wb - b.x, -b.th) : wb });
                if (b != null && !j.enableCollision)
                {
                    jointed.Add(new PairKey { a = a, b = b });
                }
            }
            return list;
        }

        private static void Predict(PBody b, float h)
        {
            if (!b.moving)
            {
                return;
            }
            b.x0 = b.x;
            b.th0 = b.th;
            foreach (PCol c in b.cols)
            {
                foreach (PhysShape s in c.shapes)
                {
                    s.prevC = s.Centroid();
                }
            }
            if (b.dyn)
            {
                Rigidbody2D rb = b.rb;
                b.v += (gravity * rb.gravityScale + rb.standInForce * b.invM) * h;
                b.v /= 1f + h * rb.drag;
                b.w += rb.standInTorque * b.invI * h;
                b.w /= 1f + h * rb.angularDrag;
            }
            b.x += b.v * h;
            b.th += b.w * h;
            b.Sync();
        }

        private static void Finish(PBody b)
        {
            Rigidbody2D rb = b.rb;
            rb.standInForce = Vector2.zero;
            rb.standInTorque = 0f;
            if (!b.dyn && (!b.moving || (b.v == Vector2.zero && b.w == 0f)))
            {
                return;
            }
            if (b.dyn)
            {
                rb.velocity = b.v;
                rb.angularVelocity = b.w * Mathf.Rad2Deg;
            }
            Vector2 o = b.x - Rot(b.com, b.th);
            rb.transform.position = new Vector3(o.x, o.y, b.pos0.z);
            rb.transform.rotation = Quaternion.Euler(b.euler.x, b.euler.y, b.th * Mathf.Rad2Deg);
        }

        private static bool Near(Vector2 amin, Vector2 amax, Vector2 bmin, Vector2 bmax, float margin)
        {
            return amin.x <= bmax.x + margin && bmin.x <= amax.x + margin && amin.y <= bmax.y + margin && bmin.y <= amax.y + margin;
        }

        private static bool Collides(PCol a, PCol b)
        {
            if ((ignoreMatrix[a.layer] & (1 << b.layer)) != 0)
            {
                return false;
            }
            return a.b == null || b.b == null || !jointed.Contains(new PairKey { a = a.b, b = b.b });
        }

        private static void Solve(List<PCol> cols)
        {
            detecting = false;
            foreach (PCol ca in cols)
            {
                if (ca.trigger || ca.b == null || !ca.b.dyn)
                {
                    continue;
                }
                foreach (PCol cb in cols)
                {
                    if (cb.trigger || cb.b == ca.b || (cb.b != null && cb.b.dyn && cb.index < ca.index) || !Collides(ca, cb))
                    {
                        continue;
                    }
                    Pair(ca, cb, 0f);
                }
            }
        }

        private static void Pair(PCol ca, PCol cb, float margin)
        {
            curCa = ca;
            curCb = cb;
            curMu = Mathf.Sqrt(ca.friction * cb.friction);
            curE = Mathf.Max(ca.bounce, cb.bounce);
            foreach (PhysShape sa in ca.shapes)
            {
                foreach (PhysShape sb in cb.shapes)
                {
                    if (!Near(sa.min, sa.max, sb.min, sb.max, margin))
                    {
                        continue;
                    }
                    float tunnel = (sa.max - sa.min).magnitude;
                    if (sa.w.Length == 1)
                    {
                        PointVs(sa, 0, sb, margin, tunnel);
                        continue;
                    }
                    if (sb.w.Length == 1)
                    {
                        VertexInto(sa, sb, 0, margin);
                        continue;
                    }
                    for (int i = 0; i < sa.w.Length; i++)
                    {
                        PointVs(sa, i, sb, margin, tunnel);
                    }
                    float reach = sb.r + margin;
                    for (int blk = 0; blk < sb.Blocks; blk++)
                    {
                        if (!sb.BlockNear(blk, sa.min.x - reach, sa.min.y - reach, sa.max.x + reach, sa.max.y + reach))
                        {
                            continue;
                        }
                        int end = blk == sb.Blocks - 1 ? sb.w.Length : blk * PhysShape.Blk + PhysShape.Blk;
                        for (int j = blk * PhysShape.Blk; j < end; j++)
                        {
                            VertexInto(sa, sb, j, margin);
                        }
                    }
                }
            }
        }

        // Point i of A (with A's radius) against shape B.
        private static void PointVs(PhysShape sa, int i, PhysShape sb, float margin, float tunnel)
        {
            float r = sa.r + sb.r;
            Vector2[] bw = sb.w;
            int n = bw.Length;
            Vector2 c = sa.w[i];
            if (n == 1 || (sb.closed && Inside(c, sb)))
            {
                Vector2 d = n == 1 ? c - bw[0] : Nearest(c, sb) - c;
                float dist = d.magnitude;
                float depth = n == 1 ? r - dist : r + dist;
                if (depth > -margin)
                {
                    Vector2 nn = dist > 1e-6f ? d / dist : Vector2.up;
                    Hit(c - nn * sa.r, nn, depth);
                }
                return;
            }
            float reach = r + margin + tunnel;
            for (int blk = 0; blk < sb.Blocks; blk++)
            {
                if (!sb.BlockNear(blk, c.x - reach, c.y - reach, c.x + reach, c.y + reach))
                {
                    continue;
                }
                for (int s = blk * PhysShape.Blk; s < Mathf.Min(sb.Segs, blk * PhysShape.Blk + PhysShape.Blk); s++)
                {
                    c = sa.w[i];
                    Vector2 a = bw[s], b = bw[(s + 1) % n];
                    Vector2 q = Closest(c, a, b, out float t);
                    if (!sb.closed && t > 0f && t < 1f)
                    {
                        Vector2 ab = b - a;
                        Vector2 side = new Vector2(-ab.y, ab.x).normalized;
                        if (Side(sb, s, sa.prevC) < 0f)
                        {
                            side = -side;
                        }
                        float sd = Vector2.Dot(c - a, side);
                        if (sd < r + margin && sd > -tunnel)
                        {
                            Hit(c - side * sa.r, side, r - sd);
                        }
                    }
                    else
                    {
                        Vector2 d = c - q;
                        float dist = d.magnitude;
                        if (dist < r + margin && dist > 1e-6f)
                        {
                            Hit(c - d / dist * sa.r, d / dist, r - dist);
                        }
                    }
                }
            }
        }

        // Which side of open chain B's segment s the point p is on (> 0: left). At a join bent toward one side, being on
        // that side of either segment counts (as Box2D's chain edges do), so a body over a crest is not pushed into the hill.
        private static float Side(PhysShape sb, int s, Vector2 p)
        {
            Vector2[] w = sb.w;
            Vector2 e = w[s + 1] - w[s];
            float o = Cross(e, p - w[s]);
            for (int k = s - 1; k <= s + 1; k += 2)
            {
                if (k < 0 || k >= sb.Segs)
                {
                    continue;
                }
                Vector2 f = w[k + 1] - w[k];
                float turn = k < s ? Cross(f, e) : Cross(e, f);
                float ok = Cross(f, p - w[k]);
                if ((turn < 0f && o < 0f && ok > 0f) || (turn > 0f && o > 0f && ok < 0f))
                {
                    o = ok;
                }
            }
            return o;
        }

        // Vertex j of B against polygon or chain A.
        private static void VertexInto(PhysShape sa, PhysShape sb, int j, float margin)
        {
            Vector2 p = sb.w[j];
            float r = sa.r + sb.r;
            if (p.x < sa.min.x - sb.r - margin || p.x > sa.max.x + sb.r + margin || p.y < sa.min.y - sb.r - margin || p.y > sa.max.y + sb.r + margin)
            {
                return;
            }
            Vector2[] aw = sa.w;
            int n = aw.Length;
            if (sa.closed && Inside(p, sa))
            {
                Vector2 q = Nearest(p, sa);
                Vector2 d = p - q;
                float dist = d.magnitude;
                Hit(q, dist > 1e-6f ? d / dist : Vector2.up, dist + r);
                return;
            }
            if (r + margin <= 0f)
            {
                return;
            }
            for (int s = 0; s < sa.Segs; s++)
            {
                Vector2 q = Closest(p, aw[s], aw[(s + 1) % n], out float t);
                Vector2 d = q - p;
                float dist = d.magnitude;
                if (dist < r + margin && dist > 1e-6f)
                {
                    Hit(q - d / dist * sa.r, d / dist, r - dist);
                }
            }
        }

        // A contact on A's point p: A must move along n by depth.
        private static void Hit(Vector2 p, Vector2 n, float depth)
        {
            if (detecting)
            {
                if (depth > hitDepth)
                {
                    hitDepth = depth;
                    hitP = p;
                    hitN = n;
                }
                return;
            }
            if (depth <= 0f)
            {
                return;
            }
            var key = new PairKey { a = curCa.c, b = curCb.c };
            if (!solved.ContainsKey(key))
            {
                solved[key] = new Touch { a = curCa.c, p = p, n = n };
            }
            PBody a = curCa.b, b = curCb.b;
            var k = new Contact { a = a, b = b, ra = p - a.x, rb = b != null ? p - b.x : Vector2.zero, n = n, mu = curMu, e = curE };
            k.vn0 = Vector2.Dot(Vel(k.a, k.ra) - Vel(k.b, k.rb), n);
            // What this sub-step's approach drove in goes out at once; an overlap already there goes out capped.
            k.lambda = Correct(a, b, p, p, n, Mathf.Min(depth, MaxCorrection / SubSteps + Mathf.Max(0f, -k.vn0) * curH));
            contacts.Add(k);
        }

        private static float Weight(PBody b, Vector2 r, Vector2 n)
        {
            if (b == null || !b.dyn)
            {
                return 0f;
            }
            float rn = Cross(r, n);
            return b.invM + b.invI * rn * rn;
        }

        private static float Correct(PBody a, PBody b, Vector2 pa, Vector2 pb, Vector2 n, float c)
        {
            float ws = Weight(a, pa - a.x, n) + (b != null ? Weight(b, pb - b.x, n) : 0f);
            if (ws <= 0f)
            {
                return 0f;
            }
            float l = c / ws;
            Move(a, pa, n * l);
            Move(b, pb, n * -l);
            return l;
        }

        private static void Move(PBody b, Vector2 p, Vector2 imp)
        {
            if (b == null || !b.dyn)
            {
                return;
            }
            Vector2 r = p - b.x;
            b.x += imp * b.invM;
            b.th += b.invI * Cross(r, imp);
            b.Sync();
        }

        private static Vector2 Vel(PBody b, Vector2 r)
        {
            return b == null ? Vector2.zero : b.v + new Vector2(-b.w * r.y, b.w * r.x);
        }

        private static void Impulse(PBody b, Vector2 r, Vector2 j)
        {
            if (b != null && b.dyn)
            {
                b.v += j * b.invM;
                b.w += b.invI * Cross(r, j);
            }
        }

        private static void VelocityPass(Contact k, float h)
        {
            // The push-out adds no speed: the pair separates no faster than before the contact.
            float sep = Vector2.Dot(Vel(k.a, k.ra) - Vel(k.b, k.rb), k.n) - Mathf.Max(k.vn0, 0f);
            if (sep > 0f)
            {
                float js = sep / (Weight(k.a, k.ra, k.n) + Weight(k.b, k.rb, k.n));
                Impulse(k.a, k.ra, k.n * -js);
                Impulse(k.b, k.rb, k.n * js);
            }
            Vector2 vr = Vel(k.a, k.ra) - Vel(k.b, k.rb);
            Vector2 vt = vr - k.n * Vector2.Dot(vr, k.n);
            float vtl = vt.magnitude;
            if (vtl > 1e-6f && k.mu > 0f)
            {
                Vector2 t = vt / vtl;
                float jt = Mathf.Min(k.mu * k.lambda / h, vtl / (Weight(k.a, k.ra, t) + Weight(k.b, k.rb, t)));
                Impulse(k.a, k.ra, t * -jt);
                Impulse(k.b, k.rb, t * jt);
            }
            if (k.e > 0f && k.vn0 < -1f)
            {
                float vn = Vector2.Dot(Vel(k.a, k.ra) - Vel(k.b, k.rb), k.n);
                float jn = (-k.e * k.vn0 - vn) / (Weight(k.a, k.ra, k.n) + Weight(k.b, k.rb, k.n));
                if (jn > 0f)
                {
                    Impulse(k.a, k.ra, k.n * jn);
                    Impulse(k.b, k.rb, k.n * -jn);
                }
            }
        }

        private static void SolveJoint(PJoint j)
        {
            Vector2 pa = j.a.x + Rot(j.la, j.a.th);
            Vector2 pb = j.b != null ? j.b.x + Rot(j.lb, j.b.th) : j.lb;
            Vector2 d = pb - pa;
            float len = d.magnitude;
            if (len > 1e-7f)
            {
                Correct(j.a, j.b, pa, pb, d / len, len);
            }
        }

        // Motor: the connected body spins at motorSpeed (deg/s, counterclockwise positive) relative to the joint's body.
        private static void Motor(PJoint j, float h)
        {
            var wj = j.j as WheelJoint2D;
            var hj = j.j as HingeJoint2D;
            bool use = wj != null ? wj.useMotor : hj != null && hj.useMotor;
            JointMotor2D m = wj != null ? wj.motor : hj != null ? hj.motor : default(JointMotor2D);
            PBody wheel = j.b ?? j.a;
            if (!use || m.maxMotorTorque <= 0f || !wheel.dyn)
            {
                return;
            }
            float sign = j.b != null ? 1f : -1f;
            float rel = j.b != null ? j.b.w - j.a.w : -j.a.w;
            float dw = Mathf.Clamp(m.motorSpeed * Mathf.Deg2Rad - rel, -m.maxMotorTorque * h * wheel.invI, m.maxMotorTorque * h * wheel.invI);
            wheel.w += dw * sign;
        }

        private static void Detect(List<PCol> cols)
        {
            detecting = true;
            foreach (PCol c in cols)
            {
                foreach (PhysShape s in c.shapes)
                {
                    s.prevC = s.Centroid();
                }
            }
            foreach (Touch t in touches.Values)
            {
                t.seen = false;
            }
            foreach (PCol ca in cols)
            {
                if (ca.b == null)
                {
                    continue;
                }
                foreach (PCol cb in cols)
                {
                    bool trig = ca.trigger || cb.trigger;
                    if (cb.b == ca.b || (cb.b != null && cb.index < ca.index) || (!trig && !ca.b.dyn && (cb.b == null || !cb.b.dyn)) || !Collides(ca, cb))
                    {
                        continue;
                    }
                    hitDepth = float.NegativeInfinity;
                    Pair(ca, cb, ContactMargin);
                    var key = new PairKey { a = ca.c, b = cb.c };
                    if (float.IsNegativeInfinity(hitDepth))
                    {
                        if (!solved.TryGetValue(key, out Touch s))
                        {
                            continue;
                        }
                        hitP = s.p;
                        hitN = s.a == ca.c ? s.n : -s.n;
                    }
                    if (!touches.TryGetValue(key, out Touch tc))
                    {
                        touches[key] = tc = new Touch { fresh = true };
                    }
                    tc.a = ca.c;
                    tc.b = cb.c;
                    tc.ra = ca.b.rb;
                    tc.rb = cb.b?.rb;
                    tc.seen = true;
                    tc.trigger = trig;
                    tc.p = hitP;
                    tc.n = hitN;
                    tc.relV = (cb.b != null ? cb.b.v : Vector2.zero) - ca.b.v;
                }
            }
            detecting = false;
            var all = new List<Touch>(touches.Values);
            foreach (Touch t in all)
            {
                if (!t.seen)
                {
                    touches.Remove(new PairKey { a = t.a, b = t.b });
                }
            }
            foreach (Touch t in all)
            {
                Fire(t, !t.seen ? "Exit2D" : t.fresh ? "Enter2D" : "Stay2D");
                t.fresh = false;
            }
        }

        private static void Fire(Touch t, string what)
        {
            if (t.trigger)
            {
                Send(t.a, t.ra, "OnTrigger" + what, t.b);
                Send(t.b, t.rb, "OnTrigger" + what, t.a);
                return;
            }
            Send(t.a, t.ra, "OnCollision" + what, MakeCollision(t.a, t.ra, t.b, t.rb, t.p, t.n, t.relV));
            Send(t.b, t.rb, "OnCollision" + what, MakeCollision(t.b, t.rb, t.a, t.ra, t.p, -t.n, -t.relV));
        }

        private static Collision2D MakeCollision(Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, Vector2 p, Vector2 n, Vector2 relV)
        {
            // Only one contact point is built: the deepest point Detect found, or else the
            // solver's first push-out point this step. Unity can report two points for one
            // collision.
            var cp = new ContactPoint2D { point = p, normal = n, collider = other, otherCollider = self };
            return new Collision2D { collider = other, otherCollider = self, rigidbody = otherBody, otherRigidbody = selfBody, relativeVelocity = relV, standInContacts = new[] { cp } };
        }

        private static void Send(Collider2D self, Rigidbody2D body, string message, object arg)
        {
            if (self == null || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            GameObject go = self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != go && body.gameObject.activeInHierarchy)
            {
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
