// Replacement of RageSpline: keeps the spline's control points (local space); no mesh is drawn.
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : MonoBehaviour
{
    public List<Vector3> points = new List<Vector3>();

    public void SetPointWorldSpace(int index, Vector3 position)
    {
        while (points.Count <= index)
        {
            points.Add(Vector3.zero);
        }
        points[index] = transform.InverseTransformPoint(position);
    }

    public void RefreshMesh(bool refreshFillTriangulation, bool refreshEdgeTriangulation, bool refreshPhysics)
    {
    }
}
