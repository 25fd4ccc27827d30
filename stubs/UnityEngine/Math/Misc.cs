// Stand-in for the Unity engine: Terrain and its data (arrays kept), RenderSettings, Font, text enums, StaticBatchingUtility, WWW.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }

        public static Terrain activeTerrain
        {
            get
            {
                foreach (Terrain t in FindObjectsOfType<Terrain>())
                {
                    if (t.isActiveAndEnabled)
                    {
                        return t;
                    }
                }
                return null;
            }
        }
    }

    public class TerrainData : Object
    {
        float[,] m_Heights = new float[33, 33];

        public TerrainData()
        {
        }

        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);
        public TreePrototype[] treePrototypes { get; set; } = new TreePrototype[0];
        public TreeInstance[] treeInstances { get; set; } = new TreeInstance[0];
        public int treeInstanceCount => treeInstances.Length;
        public SplatPrototype[] splatPrototypes { get; set; } = new SplatPrototype[0];
        public DetailPrototype[] detailPrototypes { get; set; } = new DetailPrototype[0];

        public int heightmapResolution
        {
            get { return m_Heights.GetLength(0); }
            set { m_Heights = new float[Math.Max(1, value), Math.Max(1, value)]; }
        }

        public Vector3 heightmapScale
        {
            get
            {
                int n = Math.Max(1, heightmapResolution - 1);
                return new Vector3(size.x / n, size.y, size.z / n);
            }
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            float[,] r = new float[height, width];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    r[y, x] = m_Heights[yBase + y, xBase + x];
                }
            }
            return r;
        }

        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            for (int y = 0; y < heights.GetLength(0); y++)
            {
                for (int x = 0; x < heights.GetLength(1); x++)
                {
                    m_Heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
                }
            }
        }
    }

    public sealed class TreePrototype
    {
        public GameObject prefab { get; set; }
    }

    public struct TreeInstance
    {
        public Vector3 position;
        public float widthScale;
        public float heightScale;
        public float rotation;
        public Color32 color;
        public Color32 lightmapColor;
        public int prototypeIndex;
    }

    public sealed class SplatPrototype
    {
        public Texture2D texture { get; set; }
    }

    public sealed class DetailPrototype
    {
        public GameObject prototype { get; set; }
        public Texture2D prototypeTexture { get; set; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    /// <summary>
    /// Both Combine overloads do nothing in this stub, while Unity merges the given objects' meshes
    /// for static batching, so no mesh or renderer changes here.
    /// </summary>
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
        }

        public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
        {
        }
    }

    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }

    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    /// <summary>
    /// No request is ever made. The url is only stored, isDone is always true and responseHeaders
    /// stays empty, unlike Unity, which downloads from the url.
    /// </summary>
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
        }

        public string url { get; }
        public bool isDone => true;
        public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public void Dispose()
        {
        }
    }
}
