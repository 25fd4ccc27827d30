// Stand-in for the Unity engine: Rect, Bounds, LayerMask, AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y)
        {
        }

        public static Rect zero => new Rect(0f, 0f, 0f, 0f);

        public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
        public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
        public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } set { x = value.x - width / 2f; y = value.y - height / 2f; } }
        public Vector2 min { get { return new Vector2(xMin, yMin); } set { xMin = value.x; yMin = value.y; } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } set { xMax = value.x; yMax = value.y; } }
        public float xMin { get { return x; } set { float m = xMax; x = value; width = m - x; } }
        public float yMin { get { return y; } set { float m = yMax; y = value; height = m - y; } }
        public float xMax { get { return x + width; } set { width = value - x; } }
        public float yMax { get { return y + height; } set { height = value - y; } }

        public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
        public bool Contains(Vector3 p) => Contains((Vector2)p);

        public static bool operator ==(Rect a, Rect b) => a.Equals(b);
        public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
        public bool Equals(Rect o) => x == o.x && y == o.y && width == o.width && height == o.height;
        public override bool Equals(object o) => o is Rect r && Equals(r);
        public override int GetHashCode() => x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);

        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(x:" + x.ToString("F2", c) + ", y:" + y.ToString("F2", c) + ", width:" + width.ToString("F2", c) + ", height:" + height.ToString("F2", c) + ")";
        }
    }

    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        Vector3 m_Center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
        public Vector3 min { get { return m_Center - m_Extents; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return m_Center + m_Extents; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max)
        {
            m_Extents = (max - min) * 0.5f;
            m_Center = min + m_Extents;
        }

        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));

        public void Encapsulate(Bounds b)
        {
            Encapsulate(b.min);
            Encapsulate(b.max);
        }

        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }

        public static bool operator ==(Bounds a, Bounds b) => a.center == b.center && a.extents == b.extents;
        public static bool operator !=(Bounds a, Bounds b) => !(a == b);
        public bool Equals(Bounds o) => m_Center.Equals(o.m_Center) && m_Extents.Equals(o.m_Extents);
        public override bool Equals(object o) => o is Bounds b && Equals(b);
        public override int GetHashCode() => m_Center.GetHashCode() ^ (m_Extents.GetHashCode() << 2);
        public override string ToString() => "Center: " + m_Center + ", Extents: " + m_Extents;
    }

    [Serializable]
    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this static array, which DefaultNames fills and which can be
        /// changed at run time, where Unity reads them from the project's layer settings.
        /// LayerToName, NameToLayer and GetMask all read this array.
        /// </summary>
        public static string[] layerNames = DefaultNames();

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };

        internal static string[] DefaultNames()
        {
            string[] n = new string[32];
            for (int i = 0; i < 32; i++)
            {
                n[i] = "";
            }
            n[0] = "Default";
            n[1] = "TransparentFX";
            n[2] = "Ignore Raycast";
            n[4] = "Water";
            n[5] = "UI";
            return n;
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < 32 && layerNames[layer] != null ? layerNames[layer] : "";

        public static int NameToLayer(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return -1;
            }
            return Array.IndexOf(layerNames, name);
        }

        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (string n in names)
            {
                int l = NameToLayer(n);
                if (l >= 0)
                {
                    m |= 1 << l;
                }
            }
            return m;
        }
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f)
        {
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_Keys = new List<Keyframe>();

        public WrapMode preWrapMode = WrapMode.ClampForever;
        public WrapMode postWrapMode = WrapMode.ClampForever;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public AnimationCurve()
        {
        }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set
            {
                m_Keys = new List<Keyframe>(value ?? new Keyframe[0]);
                m_Keys.Sort((p, q) => p.time.CompareTo(q.time));
            }
        }

        public int length => m_Keys.Count;
        public Keyframe this[int i] => m_Keys[i];

        public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));

        public int AddKey(Keyframe k)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < k.time)
            {
                i++;
            }
            if (i < m_Keys.Count && m_Keys[i].time == k.time)
            {
                return -1;
            }
            m_Keys.Insert(i, k);
            return i;
        }

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            // When t0 equals t1, this stub still builds two keys, both at t0 with zero tangents,
            // where Unity returns a curve with a single key. Evaluate then gives v0 at or before
            // t0 and v1 after it, while Unity's one-key curve gives v0 everywhere.
            float s = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0f;
            return new AnimationCurve(new Keyframe(t0, v0, 0f, s), new Keyframe(t1, v1, s, 0f));
        }

        /// <summary>
        /// EaseInOut and Constant also keep both keys when t0 equals t1, unlike Unity, which keeps
        /// one. For Constant the values still match, because both keys hold v.
        /// </summary>
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        public static AnimationCurve Constant(float t0, float t1, float v) => new AnimationCurve(new Keyframe(t0, v), new Keyframe(t1, v));

        public float Evaluate(float t)
        {
            int n = m_Keys.Count;
            if (n == 0)
            {
                return 0f;
            }
            Keyframe first = m_Keys[0], last = m_Keys[n - 1];
            if (n == 1)
            {
                return first.value;
            }
            float len = last.time - first.time;
            WrapMode mode = t < first.time ? preWrapMode : t > last.time ? postWrapMode : WrapMode.ClampForever;
            if (len > 0f && mode == WrapMode.Loop)
            {
                t = first.time + Mathf.Repeat(t - first.time, len);
            }
            else if (len > 0f && mode == WrapMode.PingPong)
            {
                t = first.time + Mathf.PingPong(t - first.time, len);
            }
            if (t <= first.time)
            {
                return first.value;
            }
            if (t >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (m_Keys[i].time < t)
            {
                i++;
            }
            Keyframe k0 = m_Keys[i - 1], k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            float s = (t - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * k0.outTangent * dt
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * k1.inTangent * dt;
        }
    }
}
