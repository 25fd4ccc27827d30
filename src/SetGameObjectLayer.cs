/*
 * Moves this object, and optionally its children, to the layer named in targetlayerName, in Awake
 * or Start depending on initInAwake, or from the context menu.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class SetGameObjectLayer : MonoBehaviour
{


    public string targetlayerName = "Ground";
    public bool includeChildren = true;
    public bool initInAwake = true;

    public void Reset()
    {
        // Seeds the name from the object's current layer, so adding the component changes nothing
        // until the name is edited.
        targetlayerName = LayerMask.LayerToName(gameObject.layer);
    }

    public void Awake()
    {
        if (initInAwake)
        {
            SetToTargetLayer();
        }
    }

    public void Start()
    {
        if (!initInAwake)
        {
            SetToTargetLayer();
        }
    }

    [ContextMenu("SetToTargetLayer")]
    public void SetToTargetLayer()
    {
        ExtensityMethod.SetGameObjectLayer(this.gameObject, LayerMask.NameToLayer(targetlayerName), includeChildren);
    }
}
