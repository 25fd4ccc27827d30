// The in-run column of picked-up item banners (ItemInfoBar).
using UnityEngine;

public class ItemInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Removes every banner still shown, for a new run.
    /// </summary>
    public void ClearList()
    {
        foreach (ItemInfoBar bar in GetComponentsInChildren<ItemInfoBar>(true))
        {
            Destroy(bar.gameObject);
        }
    }
}
