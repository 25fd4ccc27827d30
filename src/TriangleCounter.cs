/*
 * Counts the triangles in the meshes of MeshFilters and SkinnedMeshRenderers on this object, and
 * optionally on its children, then appends the total to the object's name after a colon. Both
 * lists are rebuilt on every count.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 計算該物件的三角面數量
/// </summary>
public class TriangleCounter : MonoBehaviour
{
    public List<MeshFilter> filterList = new List<MeshFilter>();
    public List<SkinnedMeshRenderer> skinMesh = new List<SkinnedMeshRenderer>();
    /// <summary>
    /// 計算子層的模型
    /// </summary>
    public bool includeChildrend;
    public bool includeInactive;
    [ContextMenu("CountTriangle")]
    public void CountTriangle()
    {
        filterList.Clear();
        skinMesh.Clear();
        int triangleCount = 0;

        if (includeChildrend)
        {
            // GetComponentsInChildren also returns this object's own components; includeInactive
            // decides whether inactive children count.
            filterList.AddRange(this.gameObject.GetComponentsInChildren<MeshFilter>(includeInactive));
        }
        else
        {
            MeshFilter meshFilter = this.gameObject.GetComponent<MeshFilter>();
            if (meshFilter != null)
            {
                filterList.Add(meshFilter);
            }
        }
        for (int i = 0; i < filterList.Count; i++)
        {
            if (filterList[i].sharedMesh != null)
            {
                // Each triangle uses three indices, and all submeshes are included; for example,
                // 36 indices give 12 triangles.
                triangleCount += filterList[i].sharedMesh.triangles.Length / 3;
            }
        }


        if (includeChildrend)
        {
            skinMesh.AddRange(this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(includeInactive));
        }
        else
        {
            SkinnedMeshRenderer skinnedMesh = this.gameObject.GetComponent<SkinnedMeshRenderer>();
            if (skinnedMesh!=null)
            {
                skinMesh.Add(skinnedMesh);

            }
        }
        for (int i = 0; i < skinMesh.Count; i++)
        {
            if (skinMesh[i].sharedMesh != null)
            {
                triangleCount += skinMesh[i].sharedMesh.triangles.Length / 3;
            }
        }
        RenameWithCountNumber(triangleCount);
    }

    public void RenameWithCountNumber(int count)
    {
        // Cuts the name at its first colon, so a repeat count replaces the old number ("Rock:120"
        // becomes "Rock:96"); any colon already in the name is cut as well.
        int colonIndex = this.gameObject.name.IndexOf(":");
        if (colonIndex != -1)
        {
            this.gameObject.name = this.gameObject.name.Substring(0, colonIndex);
        }
        this.gameObject.name += ":" + count;
    }
}
