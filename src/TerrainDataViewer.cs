/*
 * Copies summary data from a Terrain's TerrainData into Inspector lists: tree prototype prefabs,
 * the tree instance count, splat textures, distinct detail meshes and textures, and the distinct
 * prototype indices the placed trees use. FreshData rebuilds every list on each call and does
 * nothing without a terrain. TerrainTree turns one tree instance into terrain-sized values and a
 * label.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainDataViewer : MonoBehaviour
{
    public Terrain terrain;
    public List<GameObject> prefabs = new List<GameObject>();

    public int treeCount = 0;
    public List<Texture2D> terrainTextures = new List<Texture2D>();
    public List<int> treeId = new List<int>();

    public List<GameObject> detailObject = new List<GameObject>();
    public List<Texture> detailTexture = new List<Texture>();
    public Transform treeInstanceRoot;


    public List<int> createTreeId = new List<int>();

    public void Reset()
    {
        terrain = GetComponent<Terrain>();
    }
    [ContextMenu("FreshData")]
    public void FreshData()
    {
        if (terrain != null)
        {
            List<TreePrototype> treePrototypes = new List<TreePrototype>();
            treePrototypes.AddRange(terrain.terrainData.treePrototypes);
            // prefabs gets one entry per prototype in prototype order, so its index matches
            // TreeInstance.prototypeIndex.
            prefabs.Clear();
            for (int i = 0; i < treePrototypes.Count; i++)
            {
                prefabs.Add(treePrototypes[i].prefab);
            }
            treeCount = terrain.terrainData.treeInstanceCount;
            terrainTextures.Clear();
            for (int i = 0; i < terrain.terrainData.splatPrototypes.Length; i++)
            {
                terrainTextures.Add(terrain.terrainData.splatPrototypes[i].texture);
            }

            detailObject.Clear();
            detailTexture.Clear();
            for (int i = 0; i < terrain.terrainData.detailPrototypes.Length; i++)
            {
                // Null and repeated prototypes are skipped, so these lists can be shorter than the
                // prototype array and their indices do not line up with it.
                if (terrain.terrainData.detailPrototypes[i].prototype != null && detailObject.Contains(terrain.terrainData.detailPrototypes[i].prototype) == false)
                {
                    detailObject.Add(terrain.terrainData.detailPrototypes[i].prototype);
                }

                if (terrain.terrainData.detailPrototypes[i].prototypeTexture != null && detailTexture.Contains(terrain.terrainData.detailPrototypes[i].prototypeTexture) == false)
                {
                    detailTexture.Add(terrain.terrainData.detailPrototypes[i].prototypeTexture);
                }
            }

            treeId.Clear();
            for (int i = 0; i < terrain.terrainData.treeInstanceCount; i++)
            {
                // Each distinct prototypeIndex is kept once, and the sort then puts them in
                // ascending order: instances with 2, 0, 2 give 0, 2.
                if (treeId.Contains(terrain.terrainData.treeInstances[i].prototypeIndex) == false)
                {
                    treeId.Add(terrain.terrainData.treeInstances[i].prototypeIndex);
                }
            }
            treeId.Sort();
        }
    }


    [System.Serializable]
    public class TerrainTree
    {
        public string name;
        public Vector3 position;
        public float rotation;

        public GameObject prefab;
        public float widthScale;
        public float heightScale;
        public int index;
        public TerrainTree(TreeInstance instance, Terrain terrain)
        {
            position = instance.position;
            // Tree positions are stored as 0 to 1 fractions of the terrain, so multiplying by the
            // terrain size gives terrain-local units: x 0.5 on a 1000-wide terrain becomes 500.
            position.x *= terrain.terrainData.size.x;
            position.y *= terrain.terrainData.size.y;
            position.z *= terrain.terrainData.size.z;
            rotation = instance.rotation;
            index = instance.prototypeIndex;
            prefab = terrain.terrainData.treePrototypes[instance.prototypeIndex].prefab;
            widthScale = instance.widthScale;
            heightScale = instance.heightScale;
            // The label joins the prefab name with the prototype index: prefab Pine at index 2
            // gives "Pine --> 2".
            name = prefab.name + " --> " + index.ToString();
        }
    }
}
