public static class GameObjectEx  
{
    /// <summary>
    /// 修改物件和底下所有孩子的遊戲層
    /// </summary>
    public static void SetLayerWithChild(this UnityEngine.GameObject obj, int layer)
    {
        obj.layer = layer;
        // GetComponentsInChildren includes obj itself, and with true its inactive children too.
        foreach (var each in obj.GetComponentsInChildren<UnityEngine.Transform>(true))
        {
            each.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Depth-first search that includes obj itself; returns the first name match, or null if none
    /// matches.
    /// </summary>
    public static UnityEngine.GameObject GetObjectWithChild(this UnityEngine.GameObject obj, string objname)
    {
        foreach (var each in obj.GetComponentsInChildren<UnityEngine.Transform>())
        {
            if (each.gameObject.name == objname)
            {
                return each.gameObject;
            }
        }
        return null;

    }

    /// <summary>
    /// Extension forms of UnlockTypePanel.ToggleOjectActive: SetActive only when the state differs.
    /// </summary>
    public static void ToggleOjectActive(this UnityEngine.GameObject obj, bool flag)
    {
        UnlockTypePanel.ToggleOjectActive(obj, flag);
    }

    public static void ToggleOjectActive(this UnityEngine.Component obj, bool flag)
    {
        UnlockTypePanel.ToggleOjectActive(obj, flag);
    }
}
