using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

/// <summary>
/// Editor helper that measures how far the mesh's lowest vertex sits below the object's pivot and
/// shifts the object through a TransformAdjust component.
/// </summary>
public class PivotBottomOffset : MonoBehaviour
{
    public  float offset;
    public float lowest;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    [ContextMenu("CaculateOffset")]
    public void CaculateOffset()
    {
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        List<Vector3> vertices = new List<Vector3>();
        vertices.AddRange(meshFilter.sharedMesh.vertices);
        // Starts at float.MaxValue so the first vertex always wins; a mesh with no vertices leaves
        // lowest at float.MaxValue.
        lowest = float.MaxValue;
        for (int i = 0; i < vertices.Count; i++)
        {
            if (vertices[i].y < lowest)
            {
                lowest = vertices[i].y;
            }
        }
        // The minimum is taken over raw mesh-space vertices, so scale and rotation are not
        // applied. Example: lowest vertex y -0.5 gives offset 0.5, wherever the object stands.
        offset = -lowest;
    }

    [ContextMenu("MoveOffset")]
    public void MoveOffset()
    {
        MoveTargetOffset(offset);
    }

    [ContextMenu("MoveLower")]
    public void MoveLower()
    {
        MoveTargetOffset(lowest);
    }

    [ContextMenu("SetGroudPosition")]
    public void SetGroudPosition()
    {
        // Adds -y - lowest to world y, so the new y equals -lowest. With lowest -0.5 the object
        // ends at y 0.5.
        MoveTargetOffset(-transform.position.y - lowest);
    }
    public void MoveTargetOffset(float targetOffset)
    {
        // Reuses an existing TransformAdjust so repeated calls do not stack components.
        TransformAdjust adjust = gameObject.GetComponent<TransformAdjust>();
        if (adjust == null)
        {
            adjust = gameObject.AddComponent<TransformAdjust>();
        }
        adjust.targetSpace = TransformAdjustSpace.World;
        adjust.targetProperties = TransformProperties.Position;
        adjust.targetCaculation = TransformAdjustCalculation.Addition;
        adjust.adjustValue = Vector3.up * targetOffset;
        adjust.Adjust();
    }
}
