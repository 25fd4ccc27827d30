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
        // The lists are cleared so repeated runs do not count meshes twice.
        filterList.Clear();
        skinMesh.Clear();
        int num = 0;

        if (includeChildrend)
        {
            filterList.AddRange(this.gameObject.GetComponentsInChildren<MeshFilter>(includeInactive));
        }
        else
        {
            MeshFilter tmeshFilter = this.gameObject.GetComponent<MeshFilter>();
            if (tmeshFilter != null)
            {
                filterList.Add(tmeshFilter);
            }
        }
        for (int i = 0; i < filterList.Count; i++)
        {
            if (filterList[i].sharedMesh != null)
            {
                // Counts index triples across all submeshes. Reading triangles copies the index
                // array, which can be slow for large meshes.
                num += filterList[i].sharedMesh.triangles.Length / 3;
            }
        }


        if (includeChildrend)
        {
            skinMesh.AddRange(this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(includeInactive));
        }
        else
        {
            SkinnedMeshRenderer tempSkinnedMesh = this.gameObject.GetComponent<SkinnedMeshRenderer>();
            if (tempSkinnedMesh!=null)
            {
                skinMesh.Add(tempSkinnedMesh);

            }
        }
        for (int i = 0; i < skinMesh.Count; i++)
        {
            if (skinMesh[i].sharedMesh != null)
            {
                num += skinMesh[i].sharedMesh.triangles.Length / 3;
            }
        }
        RenameWithCountNumber(num);
    }

    public void RenameWithCountNumber(int num)
    {
        // Cuts off any earlier ":count" suffix so names do not pile up. A name that already has a
        // colon is cut at its first one.
        int tempIndex = this.gameObject.name.IndexOf(":");
        if (tempIndex != -1)
        {
            this.gameObject.name = this.gameObject.name.Substring(0, tempIndex);
        }
        this.gameObject.name += ":" + num;
    }
}
