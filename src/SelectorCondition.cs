using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cull step of a Selector: removes results that do not meet its condition.
/// </summary>
public class SelectorCondition : MonoBehaviour
{
    public Selector targetSelector;

    public virtual void Reset()
    {
        targetSelector = GetComponent<Selector>();
        if (targetSelector == null)
        {
            targetSelector = gameObject.AddComponent<Selector>();
        }
    }

    public virtual void CullResult()
    {
    }
}

/// <summary>
/// Collects the components named targetTypeName under this object, then lets its conditions cull them.
/// </summary>
public class Selector : MonoBehaviour
{
    public string targetTypeName = "Transform";
    public List<Component> results = new List<Component>();

    [ContextMenu("Select")]
    public void Select()
    {
        results.Clear();
        foreach (var each in GetComponentsInChildren<Component>(true))
        {
            if (each.GetType().Name == targetTypeName)
            {
                results.Add(each);
            }
        }
        foreach (var condition in GetComponents<SelectorCondition>())
        {
            condition.CullResult();
        }
    }
}
