using UnityEngine;

public class LANVOZATool : MonoBehaviour
{
    /// <summary>
    /// 修改物件和底下所有孩子的遊戲層
    /// </summary>
    public static void SetLayerWithChild(GameObject obj, int layer)
    {
        obj.layer = layer;
        // Same as GameObjectEx.SetLayerWithChild; inactive children are changed too.
        foreach (var each in obj.GetComponentsInChildren<Transform>(true))
        {
            each.gameObject.layer = layer;
        }
    }


}
