// Coins gained in a run fly from where they were earned to the HUD coin counter.
using DG.Tweening;
using UnityEngine;

public class FlyingAni : MonoBehaviour
{
    /// <summary>
    /// The hidden template icon, placed at the start point; copies of it fly.
    /// </summary>
    public GameObject iconObj;
    public Transform target;
    public float flyTime = 0.5f;
    public int maxIconCount = 5;

    void Start()
    {
        UnlockTypePanel.ToggleOjectActive(iconObj, false);
    }

    /// <summary>
    /// Puts the start point over the given world position (overlay canvas: screen position).
    /// </summary>
    public void SetStartWorldPosition(Vector3 worldPosition)
    {
        iconObj.transform.position = InGame.single.WorldToScreenPoint(worldPosition);
    }

    /// <summary>
    /// One icon per coin, up to maxIconCount, each destroyed on arrival.
    /// </summary>
    public void PlayAnim(int count)
    {
        for (int i = 0; i < Mathf.Min(count, maxIconCount); i++)
        {
            GameObject icon = Instantiate(iconObj, iconObj.transform.parent);
            icon.SetActive(true);
            icon.transform.DOMove(target.position, flyTime).SetDelay(i * 0.05f).OnComplete(() => Destroy(icon));
        }
    }
}
