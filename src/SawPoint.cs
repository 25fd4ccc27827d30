/*
 * Keeps a local pose and scale for each saw, keyed by saw name in date, and gives saws the
 * transform they should follow. SaveData places this object at a saw's world position and rotation
 * and reads back its local values, which expresses the saw's pose relative to this object's
 * parent. GetSawPoint either poses this transform from the stored values or, when useTargetPoint
 * is set, builds a dedicated sibling once and caches it in the entry. Saws without a target point
 * all get this same transform, posed by the most recent call.
 */
using System.Collections.Generic;
using UnityEngine;

public class SawPoint : MonoBehaviour
{
    public List<SawPointData> date = new List<SawPointData>();

    [ContextMenu("SaveNowSaw")]
    private void SaveData()
    {
        GameObject saw = GameObject.FindGameObjectWithTag("Saw");
        SaveData(saw);
    }

    private void SaveData(GameObject saw)
    {
        if (!(saw != null))
        {
            return;
        }
        // Entries are matched by name, so saws that share a name share one entry; GetData returns
        // the first match.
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
        Saw[] saws = base.transform.parent.GetComponentsInChildren<Saw>();
        for (int i = 0; i < saws.Length; i++)
        {
            SaveData(saws[i].gameObject);
        }
    }

    [ContextMenu("SetSawsPosition")]
    public void SetSawsPosition()
    {
        Saw[] saws = base.transform.parent.GetComponentsInChildren<Saw>();
        for (int i = 0; i < saws.Length; i++)
        {
            saws[i].target = GetSawPoint(saws[i].name, saws[i]);
            saws[i].FixPosition();
        }
    }

    public SawPointData GetAndSetSawPoint(string sawName)
    {
        SawPointData data = GetData(sawName);
        if (data != null)
        {
            if (!data.useTargetPoint)
            {
                base.transform.localPosition = data.localPosition;
                base.transform.localEulerAngles = data.localAngle;
            }
            return data;
        }
        Debug.Log("not this saw data");
        // Unknown names get a default entry that is not stored: no target point and a scale of
        // one.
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
        Transform point = base.transform;
        SawPointData data = GetAndSetSawPoint(sawname);
        if (data.useTargetPoint)
        {
            if (data.targetPoint == null)
            {
                Transform targetPoint = new GameObject(data.sawName + "_SawPoint").transform;
                data.targetPoint = targetPoint;
                // The new point is a sibling of this object, so the stored local values are read
                // in the same parent space that SaveData wrote them in.
                targetPoint.parent = base.transform.parent;
                targetPoint.localPosition = data.localPosition;
                targetPoint.localRotation = Quaternion.Euler(data.localAngle);
                targetPoint.localScale = data.localScale;
            }
            point = data.targetPoint;
        }
        if (saw != null)
        {
            if (data.useTargetPoint)
            {
                saw.transform.localScale = data.targetPoint.localScale;
            }
            else
            {
                saw.transform.localScale = data.localScale;
            }
        }
        return point;
    }
}
