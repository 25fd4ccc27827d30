/*
 * Places centerTransform at the middle of the axis-aligned box around the listed transforms' world
 * positions, once at Start and every frame while autoTrack is on. This is the box center, not the
 * average: x values of 0, 1 and 10 give 5, not about 3.67.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransformCenterPositionTrack : MonoBehaviour
{
    /// <summary>
    /// 要追蹤中央座農的目標
    /// </summary>
    public List<Transform> itemList = new List<Transform>();

    /// <summary>
    /// 中央座標目標
    /// </summary>
    public Transform centerTransform;

    public Vector3 position;

    /// <summary>
    /// 自動更新
    /// </summary>
    public bool autoTrack = true;

    public void Reset()
    {
        centerTransform = this.transform;
    }

    // Use this for initialization
    void Start()
    {
        if (autoTrack)
        {
            TrackCenterPosition();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (autoTrack)
        {
            TrackCenterPosition();
        }
    }
    /// <summary>
    /// 追蹤中央座標
    /// 找循環中的最大最小值編上得到中心點
    /// </summary>
    [ContextMenu("TrackCenterPosition")]
    public void TrackCenterPosition()
    {
        // An empty list leaves the center where it is; every entry must be non-null.
        if (itemList.Count > 0)
        {
            // The extremes start at opposite float limits, so the first item sets both min and
            // max.
            Vector3 min = Vector3.one * float.MaxValue;
            Vector3 max = -Vector3.one * float.MaxValue;
            for (int i = 0; i < itemList.Count; i++)
            {
                min = ClampPosition(min, itemList[i].transform.position, Mathf.Min);

                max = ClampPosition(max, itemList[i].transform.position, Mathf.Max);
            }
            position = (min + max) / 2;
            centerTransform.position = position;
        }
    }

    /// <summary>
    /// Lets ClampPosition apply either Mathf.Min or Mathf.Max to each axis.
    /// </summary>
    private delegate float compareFunction(float a, float b);
    /// <summary>
    /// 比較請數
    /// </summary>
    /// <param name="current"></param>
    /// <param name="position"></param>
    /// <param name="compare"></param>
    /// <returns></returns>
    Vector3 ClampPosition(Vector3 current, Vector3 position, compareFunction compare)
    {
        current.x = compare(current.x, position.x);
        current.y = compare(current.y, position.y);
        current.z = compare(current.z, position.z);
        return current;
    }
}
