/*
 * Holds a list of prefabs that can be tidied from the context menu and looked up by name.
 * SortPrefabList drops null entries, sorts the list, then compares each name with the one before
 * it and logs each adjacent pair that share a name.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class SceneObjectPrefabList : MonoBehaviour
{
    public List<GameObject> prefabs = new List<GameObject>();



    [ContextMenu("SortPrefabList")]
    public void SortPrefabList()
    {
        ExtensityMethod.ClearNullItem(ref prefabs);
        ExtensityMethod.SortByName(ref prefabs, false);
        for (int i = 0; i < prefabs.Count; i++)
        {
            if (i != 0)
            {
                if (prefabs[i].name == prefabs[i - 1].name)

                    Debug.LogError(string.Format(gameObject.name + "Error name Conflict with element index {0} and {1}", i - 1, i));
            }
        }
    }

    public GameObject GetPrefab(string name)
    {
        GameObject result = null;
        for (int i = 0; i < prefabs.Count; i++)
        {
            // The loop does not stop at a match, so with duplicate names the last one wins.
            if (prefabs[i].name == name)
            {
                result = prefabs[i];
            }
        }
        return result;
    }

}
