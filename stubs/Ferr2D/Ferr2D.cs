// Replacement of Ferr2D terrain: a path of local points, its smoothing, and the terrain's EdgeCollider2D built from it (no mesh).
using System.Collections.Generic;
using UnityEngine;

public class Ferr2DT_TerrainMaterial : ScriptableObject
{
}

public class Ferr2D_Path : MonoBehaviour
{
    /// <summary>
    /// Path points in local space.
    /// </summary>
    public List<Vector2> pathVerts = new List<Vector2>();

    public int Count
    {
        get { return pathVerts.Count; }
    }

    /// <summary>
    /// The points the terrain is built from: the path itself, or a Catmull-Rom curve through it
    /// split every splitDist units. Corners are always smoothed (splitCorners only splits mesh edges).
    /// </summary>
    public List<Vector2> GetVerts(bool smoothed, float splitDist, bool splitCorners)
    {
        return smoothed ? Ferr.PathSmoother.Smooth(pathVerts, splitDist) : new List<Vector2>(pathVerts);
    }
}

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public bool smoothPath;

    public float splitDist = 1f;

    public bool splitCorners = true;

    public Ferr2DT_TerrainMaterial TerrainMaterial { get; private set; }

    private void Awake()
    {
        RecreateCollider();
    }

    /// <summary>
    /// Rebuilds the terrain from the path, so a path changed before this call takes effect.
    /// </summary>
    public void SetMaterial(Ferr2DT_TerrainMaterial material)
    {
        TerrainMaterial = material;
        RecreateCollider();
    }

    /// <summary>
    /// Sets the EdgeCollider2D on this object (added if missing) to the path's verts, in local space.
    /// </summary>
    public void RecreateCollider()
    {
        Ferr2D_Path path = GetComponent<Ferr2D_Path>();
        if (path == null || path.Count < 2)
        {
            return;
        }
        EdgeCollider2D edge = GetComponent<EdgeCollider2D>();
        if (edge == null)
        {
            edge = gameObject.AddComponent<EdgeCollider2D>();
        }
        edge.points = path.GetVerts(smoothPath, splitDist, splitCorners).ToArray();
    }
}

namespace Ferr
{
    internal static class PathSmoother
    {
        public static List<Vector2> Smooth(List<Vector2> points, float splitDist)
        {
            List<Vector2> result = new List<Vector2>();
            int n = points.Count;
            if (n < 3)
            {
                result.AddRange(points);
                return result;
            }
            for (int i = 0; i < n - 1; i++)
            {
                Vector2 p0 = Point(points, i - 1);
                Vector2 p1 = points[i];
                Vector2 p2 = Point(points, i + 1);
                Vector2 p3 = Point(points, i + 2);
                int steps = splitDist > 0f ? Mathf.Max(1, Mathf.CeilToInt(Vector2.Distance(p1, p2) / splitDist)) : 1;
                for (int s = 0; s < steps; s++)
                {
                    float t = (float)s / steps;
                    float t2 = t * t;
                    float t3 = t2 * t;
                    result.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3));
                }
            }
            result.Add(points[n - 1]);
            return result;
        }

        private static Vector2 Point(List<Vector2> points, int i)
        {
            return points[Mathf.Clamp(i, 0, points.Count - 1)];
        }
    }
}
