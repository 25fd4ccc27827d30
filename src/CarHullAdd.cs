using UnityEngine;

/// <summary>
/// Base of a hull bonus mounted on the car. AddData applies the bonus once (hasApplyTime) and
/// OutData takes it back; the car calls them through ToggleAdditionItems.
/// </summary>
public class CarHullAdd : MonoBehaviour
{
    protected bool hasApplyTime;

    public virtual void AddData()
    {
    }

    public virtual void OutData()
    {
    }
}
