// Stand-in for the Unity engine: Camera (real projection math), renderers, materials, shaders, textures, sprites, meshes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera s_Main;

        float m_Aspect = -1f;

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / Math.Max(1, pixelHeight); }
            set { m_Aspect = value; }
        }

        public void ResetAspect() => m_Aspect = -1f;

        public static Camera main
        {
            get
            {
                if (s_Main != null && s_Main.isActiveAndEnabled && s_Main.CompareTag("MainCamera"))
                {
                    return s_Main;
                }
                s_Main = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera"))
                    {
                        s_Main = c;
                        break;
                    }
                }
                return s_Main;
            }
        }

        internal static void ResetMain() => s_Main = null;

        float HalfHeight(float dist) => orthographic ? orthographicSize : dist * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float hh = HalfHeight(l.z);
            return new Vector3(l.x / (hh * aspect) * 0.5f + 0.5f, l.y / hh * 0.5f + 0.5f, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hh = HalfHeight(v.z);
            Vector3 l = new Vector3((v.x - 0.5f) * 2f * hh * aspect, (v.y - 0.5f) * 2f * hh, v.z);
            return transform.position + transform.rotation * l;
        }

        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);

        /// <summary>
        /// RenderToCubemap returns true without writing any face of the cubemap in this stub; Unity
        /// renders the scene into it and returns false on failure.
        /// </summary>
        public bool RenderToCubemap(Cubemap cubemap) => true;
        /// <summary>
        /// Render does nothing here, while Unity renders the camera's view into its target.
        /// </summary>
        public void Render() { }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        /// <summary>
        /// isVisible here only checks that the renderer is enabled and its object active in the
        /// hierarchy; in Unity it is true only while some camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material[] materials
        {
            get
            {
                Material[] inst = m_Materials.Length == 0 ? new[] { new Material((Shader)null) { name = "Default-Material", owner = this } } : (Material[])m_Materials.Clone();
                for (int i = 0; i < inst.Length; i++)
                {
                    if (inst[i] != null && !ReferenceEquals(inst[i].owner, this))
                    {
                        inst[i] = new Material(inst[i]) { name = inst[i].name + " (Instance)", owner = this };
                    }
                }
                m_Materials = inst;
                return (Material[])inst.Clone();
            }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get { return materials[0]; }
            set { materials = new[] { value }; }
        }

        /// <summary>
        /// The base bounds here are a zero-size box at the transform position, whereas Unity gives
        /// the world-space box around the rendered geometry.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }

        /// <summary>
        /// The sprite box is scaled by lossyScale and its center moved by TransformPoint, but its
        /// size is never rotated, so a rotated sprite keeps its unrotated extents here, unlike
        /// Unity's enclosing world-space box.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                {
                    return base.bounds;
                }
                Bounds b = sprite.bounds;
                return new Bounds(transform.TransformPoint(b.center), Vector3.Scale(b.size, transform.lossyScale));
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// In this stub BakeMesh shares the shared mesh's arrays with no bone deformation and
        /// leaves mesh untouched when sharedMesh is null; Unity writes the current skinned pose
        /// into mesh.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
            if (sharedMesh != null)
            {
                mesh.CopyFrom(sharedMesh);
            }
        }
    }

    public class Shader : Object
    {
        internal Shader()
        {
        }

        /// <summary>
        /// Find always returns a new Shader with the given name, even for a name no shader has;
        /// Unity returns null in that case.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Props = new Dictionary<string, object>();
        internal Renderer owner;

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Props = new Dictionary<string, object>(source.m_Props);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        T Get<T>(string key, T fallback) => m_Props.TryGetValue(key, out object v) && v is T t ? t : fallback;

        /// <summary>
        /// HasProperty is true only for names already set on this material, whereas Unity answers
        /// from the shader's declared properties.
        /// </summary>
        public bool HasProperty(string n) => m_Props.ContainsKey(n);
        public float GetFloat(string n) => Get(n, 0f);
        public void SetFloat(string n, float v) => m_Props[n] = v;
        public int GetInt(string n) => (int)Get(n, 0f);
        public void SetInt(string n, int v) => m_Props[n] = (float)v;
        public Color GetColor(string n) => Get(n, Color.white);
        public void SetColor(string n, Color v) => m_Props[n] = v;
        public Vector4 GetVector(string n) => Get(n, Vector4.zero);
        public void SetVector(string n, Vector4 v) => m_Props[n] = v;
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public void SetTexture(string n, Texture v) => m_Props[n] = v;
        public Vector2 GetTextureOffset(string n) => Get(n + "@offset", Vector2.zero);
        public void SetTextureOffset(string n, Vector2 v) => m_Props[n + "@offset"] = v;
        public Vector2 GetTextureScale(string n) => Get(n + "@scale", Vector2.one);
        public void SetTextureScale(string n, Vector2 v) => m_Props[n + "@scale"] = v;
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        RGBAHalf = 17,
        RGBAFloat = 20
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }

        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        internal Texture2D()
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// mipChain is ignored here; Unity allocates mipmap levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        Color[] Pixels
        {
            get
            {
                int n = Math.Max(0, width * height);
                if (m_Pixels == null || m_Pixels.Length != n)
                {
                    m_Pixels = new Color[n];
                }
                return m_Pixels;
            }
        }

        int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);

        /// <summary>
        /// GetPixel always clamps out-of-range coordinates to the edge here; Unity clamps or
        /// repeats them by the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => width * height > 0 ? Pixels[Index(x, y)] : Color.clear;

        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                Pixels[Index(x, y)] = c;
            }
        }

        public Color[] GetPixels() => (Color[])Pixels.Clone();
        public void SetPixels(Color[] colors) => Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length));
        public void Apply() { }
    }

    public class Cubemap : Texture
    {
        internal Cubemap()
        {
        }

        public Cubemap(int width, TextureFormat format, bool mipChain)
        {
            this.width = width;
            height = width;
            this.format = format;
        }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
    }

    public class Sprite : Object
    {
        internal Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; } = new Rect(0f, 0f, 100f, 100f);
        public Vector2 pivot { get; private set; } = new Vector2(50f, 50f);
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds((rect.size * 0.5f - pivot) / pixelsPerUnit, rect.size / pixelsPerUnit);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        int[] m_Triangles = new int[0];
        internal MeshFilter owner;

        public Mesh()
        {
        }

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
        public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
        public int vertexCount => m_Vertices.Length;
        /// <summary>
        /// subMeshCount is fixed at 1 and GetTriangles ignores its argument and returns every
        /// triangle, unlike Unity's per-submesh index lists.
        /// </summary>
        public int subMeshCount => 1;
        public Bounds bounds { get; set; }

        public int[] GetTriangles(int submesh) => triangles;

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Uv = new Vector2[0];
            m_Triangles = new int[0];
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
            {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
                Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                n[a] += f;
                n[b] += f;
                n[c] += f;
            }
            for (int i = 0; i < n.Length; i++)
            {
                n[i] = n[i].normalized;
            }
            m_Normals = n;
        }

        internal void CopyFrom(Mesh m)
        {
            m_Vertices = m.m_Vertices;
            m_Normals = m.m_Normals;
            m_Uv = m.m_Uv;
            m_Triangles = m.m_Triangles;
            bounds = m.bounds;
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null || !ReferenceEquals(m_Mesh.owner, this))
                {
                    Mesh inst = new Mesh { name = m_Mesh != null ? m_Mesh.name + " Instance" : "", owner = this };
                    if (m_Mesh != null)
                    {
                        inst.CopyFrom(m_Mesh);
                    }
                    m_Mesh = inst;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }
}
