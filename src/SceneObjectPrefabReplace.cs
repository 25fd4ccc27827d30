/*
 * Holds settings for replacing a scene object with a prefab and copies one transform's placement
 * onto another: parent, sibling order, local position and rotation, and optionally name and scale.
 */
using UnityEngine;

public class SceneObjectPrefabReplace : MonoBehaviour
{

    public GameObject targetPrefab;
    public SceneObjectPrefabList prefabList;

    public bool usePrefabName = false;
    public bool ignoreLocalScale = false;

    static  void CopyTransformInfo(Transform source, Transform target, bool usePrefabName, bool ignoreLocalScale)
    {
        if (!usePrefabName)
        {
            target.name = source.name;
        }
        // The target's own scale is stored first because setting parent keeps the world transform,
        // which can change localScale.
        Vector3 localScaleStore = target.localScale;
        target.parent = source.parent;
        target.SetSiblingIndex(source.GetSiblingIndex());
        target.localPosition = source.localPosition;
        target.localRotation = source.localRotation;

        if (ignoreLocalScale == false)
        {
            target.localScale = source.localScale;
        }
        else
        {
            target.localScale = localScaleStore;
        }
    }
}
