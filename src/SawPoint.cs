using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stores the local placement for each saw by name and hands out the mount transforms that saws
/// follow.
/// </summary>
public class SawPoint : MonoBehaviour
{
    public List<SawPointData> date = new List<SawPointData>();

    [ContextMenu("SaveNowSaw")]
    private void SaveData()
    {
        GameObject gameObject = GameObject.FindGameObjectWithTag("Saw");
        SaveData(gameObject);
    }

    /// <summary>
    /// Copies the saw's world pose onto this transform to read it back in local terms, so this
    /// object moves as a side effect.
    /// </summary>
    private void SaveData(GameObject saw)
    {
        if (!(saw != null))
        {
            return;
        }
        SawPointData data = GetData(saw.name);
        if (data != null)
        {
            base.transform.position = saw.transform.position;
            base.transform.eulerAngles = saw.transform.eulerAngles;
            data.localPosition = base.transform.localPosition;
            data.localScale = saw.transform.localScale;
            data.localAngle = base.transform.localEulerAngles;
        }
        else
        {
            data = new SawPointData();
            base.transform.position = saw.transform.position;
            base.transform.eulerAngles = saw.transform.eulerAngles;
            data.localPosition = base.transform.localPosition;
            data.localScale = saw.transform.localScale;
            data.localAngle = base.transform.localEulerAngles;
            data.sawName = saw.name;
            date.Add(data);
        }
    }

    [ContextMenu("SaveSawsData")]
    public void SaveSawsData()
    {
        Saw[] componentsInChildren = base.transform.parent.GetComponentsInChildren<Saw>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            SaveData(componentsInChildren[i].gameObject);
        }
    }

    [ContextMenu("SetSawsPosition")]
    public void SetSawsPosition()
    {
        Saw[] componentsInChildren = base.transform.parent.GetComponentsInChildren<Saw>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            componentsInChildren[i].target = GetSawPoint(componentsInChildren[i].name, componentsInChildren[i]);
            componentsInChildren[i].FixPosition();
        }
    }

    /// <summary>
    /// With no stored entry, this returns a fresh default entry that is never added to the list.
    /// </summary>
    public SawPointData GetAndSetSawPoint(string sawName)
    {
        SawPointData data = GetData(sawName);
        if (data != null)
        {
            // Shared-point entries move this transform; target-point entries keep their own
            // transform.
            if (!data.useTargetPoint)
            {
                base.transform.localPosition = data.localPosition;
                base.transform.localEulerAngles = data.localAngle;
            }
            return data;
        }
        Debug.Log("not this saw data");
        return new SawPointData();
    }

    private SawPointData GetData(string sawname)
    {
        for (int i = 0; i < date.Count; i++)
        {
            if (date[i].sawName == sawname)
            {
                return date[i];
            }
        }
        return null;
    }

    public Transform GetSawPoint(string sawname, Saw saw = null)
    {
        Transform transform = base.transform;
        SawPointData andSetSawPoint = GetAndSetSawPoint(sawname);
        if (andSetSawPoint.useTargetPoint)
        {
            // The target point is created on first use as a sibling and then reused.
            if (andSetSawPoint.targetPoint == null)
            {
                Transform transform2 = new GameObject(andSetSawPoint.sawName + "_SawPoint").transform;
                andSetSawPoint.targetPoint = transform2;
                transform2.parent = base.transform.parent;
                transform2.localPosition = andSetSawPoint.localPosition;
                transform2.localRotation = Quaternion.Euler(andSetSawPoint.localAngle);
                transform2.localScale = andSetSawPoint.localScale;
            }
            transform = andSetSawPoint.targetPoint;
        }
        if (saw != null)
        {
            if (andSetSawPoint.useTargetPoint)
            {
                saw.transform.localScale = andSetSawPoint.targetPoint.localScale;
            }
            else
            {
                saw.transform.localScale = andSetSawPoint.localScale;
            }
        }
        return transform;
    }
}
