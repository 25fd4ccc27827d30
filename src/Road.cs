using Ferr;
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Road piece built on a Ferr2D path; sorts its local x range into slope-typed stretches and places
/// coin lines on the gentle ones.
/// </summary>
public class Road : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// A stretch of road in local x, from startOffset to endOffset, with one slope type.
    /// </summary>
    [Serializable]
    public class RoadSegmentState
    {
        public float startOffset;

        public float endOffset;

        public RoadSegmentSlopeType segmentSlopeType;

        public float Length
        {
            get
            {
                return endOffset - startOffset;
            }
        }

        public RoadSegmentState()
        {
        }

        public RoadSegmentState(float start, float end, RoadSegmentSlopeType slopeType)
        {
            startOffset = start;
            endOffset = end;
            segmentSlopeType = slopeType;
        }

        public RoadSegmentState(RoadSegmentState segment)
        {
            startOffset = segment.startOffset;
            endOffset = segment.endOffset;
            segmentSlopeType = segment.segmentSlopeType;
        }

        /// <summary>
        /// Both ends are inclusive, so an offset on a shared boundary matches the earlier stretch
        /// first in a forward search.
        /// </summary>
        public bool IsInRange(float offset)
        {
            return startOffset <= offset && offset <= endOffset;
        }

        /// <summary>
        /// This hides object.ToString rather than overriding it, so only calls typed as
        /// RoadSegmentState reach it.
        /// </summary>
        public string ToString()
        {
            return "(" + startOffset.ToString() + "," + endOffset.ToString() + "," + segmentSlopeType.ToString() + ")";
        }
    }

    public enum RoadSegmentSlopeType
    {
        Flat,
        SmoothSlope,
        abruptSlopeUp,
        abruptSlopeDown
    }

    public Ferr2DT_PathTerrain terrain;

    public Ferr2D_Path path;

    public List<RoadSegmentState> roadSegmentState = new List<RoadSegmentState>();

    public List<RoadSegmentState> smoothSegments = new List<RoadSegmentState>();

    public bool isUse = true;

    public int coinCount = 5;

    public int coinSingleMulti = 2;

    public Vector3 coinOffset = new Vector3(1f, 1f, 0.25f);

    public GameObject coinPrefab;

    private void Reset()
    {
        terrain = gameObject.GetComponent<Ferr2DT_PathTerrain>();
        path = gameObject.GetComponent<Ferr2D_Path>();
    }

    private void Start()
    {
    }

    [ContextMenu("CaculateSegmentState")]
    public void CaculateSegmentState()
    {
        // The collider is rebuilt first because DetectSegment raycasts against it; a stale
        // collider would classify the old shape.
        terrain.RecreateCollider();
        roadSegmentState.Clear();
        // Verts come from the smoothed, split path, so there are usually more of them than
        // path.Count source points.
        List<Vector2> verts = path.GetVerts(terrain.smoothPath, terrain.splitDist, terrain.splitCorners);
        Debug.Log(gameObject.name + " --> smooth Verts Count : " + verts.Count + " --> Source Verts: " + path.Count);
        for (int i = 0; i < verts.Count; i++)
        {
            RoadSegmentSlopeType type = RoadSegmentSlopeType.Flat;
            // The first and last verts are always Flat, since the step-forward probe at the ends
            // may leave the road.
            if (i != 0 && i != verts.Count - 1)
            {
                type = DetectSegment(verts[i]);
            }
            AddSegment(verts[i].x, type);
        }
        CaculateCoinSegmentState();
    }

    [ContextMenu("CaculateCoinSegmentState")]
    public void CaculateCoinSegmentState()
    {
        smoothSegments.Clear();
        for (int i = 0; i < roadSegmentState.Count; i++)
        {
            if (roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.Flat || roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.SmoothSlope)
            {
                // A gap wider than 0.1 in x starts a new run, for example an end at 4.0 and a next
                // start at 4.2.
                if (smoothSegments.Count == 0 || smoothSegments[smoothSegments.Count - 1].endOffset < roadSegmentState[i].startOffset - 0.1f)
                {
                    smoothSegments.Add(new RoadSegmentState(roadSegmentState[i]));
                    continue;
                }
                smoothSegments[smoothSegments.Count - 1].endOffset = roadSegmentState[i].endOffset;
                RoadSegmentSlopeType t = smoothSegments[smoothSegments.Count - 1].segmentSlopeType;
                // Once any SmoothSlope stretch joins a run, the whole run stays SmoothSlope; Flat
                // never downgrades it.
                t = ((roadSegmentState[i].segmentSlopeType != RoadSegmentSlopeType.Flat) ? RoadSegmentSlopeType.SmoothSlope : t);
                smoothSegments[smoothSegments.Count - 1].segmentSlopeType = t;
            }
        }
    }

    /// <summary>
    /// Samples the surface at point and 0.2 further right, then classifies the slope by its angle
    /// to the road's right axis.
    /// </summary>
    private RoadSegmentSlopeType DetectSegment(Vector2 point, float stepForward = 0.2f)
    {
        RoadSegmentSlopeType result = RoadSegmentSlopeType.Flat;
        Vector3 vector = Raycast(point);
        Vector3 vector2 = Raycast(point + Vector2.right * stepForward);
        // Raycast returns zero on a miss, so a hit exactly at the world origin also counts as a
        // miss and gives Flat.
        if (vector.magnitude > 0f && vector2.magnitude > 0f)
        {
            Vector3 vector3 = vector2 - vector;
            vector3.Normalize();
            // The direction is flipped to point rightward so that only the angle magnitude
            // matters.
            if (vector3.x < 0f)
            {
                vector3 *= -1f;
            }
            float num = Vector3.Angle(vector3, transform.right);
            // Below 30 degrees is Flat, below 45 is SmoothSlope, and above that the sign of y
            // picks up or down. For example, a 40 degree slope is SmoothSlope.
            result = ((!(num < 30f)) ? ((!(num < 45f)) ? ((!(vector3.y > 0f)) ? RoadSegmentSlopeType.abruptSlopeDown : RoadSegmentSlopeType.abruptSlopeUp) : RoadSegmentSlopeType.SmoothSlope) : RoadSegmentSlopeType.Flat);
            Debug.Log(gameObject.name + " --> Detect :" + point.ToString() + " ---> slopeDirection: " + vector3 + " --> Angle :" + num + " --> Type :" + result);
        }
        else
        {
            Debug.Log(gameObject.name + " --> Detect None Collider :" + point);
        }
        return result;
    }

    /// <summary>
    /// Casts down from 1000 units above along the road's up axis and returns the first hit on this
    /// road or its children, or zero when there is none.
    /// </summary>
    public Vector2 Raycast(Vector2 point)
    {
        Vector3 origin = GetWorldPoint(point) + transform.up * 1000f;
        Vector3 direction = -transform.up;
        RaycastHit2D[] array = Physics2D.RaycastAll(origin, direction);
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].collider.gameObject == gameObject || array[i].collider.gameObject.transform.IsChildOf(gameObject.transform))
            {
                return array[i].point;
            }
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Extends the last stretch when the offset moves forward; otherwise it splices the offset into
    /// an earlier stretch.
    /// </summary>
    private void AddSegment(float offset, RoadSegmentSlopeType slopeType)
    {
        Debug.Log(gameObject.name + " --> Offset : " + offset + " --> " + slopeType);
        int num = roadSegmentState.Count - 1;
        if (num < 0)
        {
            AddNewSegment(offset, slopeType);
            return;
        }
        if (roadSegmentState[num].endOffset < offset)
        {
            if (roadSegmentState[num].segmentSlopeType == slopeType)
            {
                // With the same type, the last stretch just grows to cover the offset.
                roadSegmentState[num].endOffset = Mathf.Max(roadSegmentState[num].endOffset, offset);
                return;
            }
            roadSegmentState[num].endOffset = Mathf.Max(roadSegmentState[num].endOffset, offset);
            RoadSegmentState segment = AddNewSegment(offset, slopeType);
            // A new stretch starts where the previous one now ends, so the stretches stay
            // contiguous.
            segment.startOffset = roadSegmentState[num].endOffset;
            return;
        }
        // The first stretch that ends at or past the offset holds it, or lies just after it; the
        // last stretch always qualifies here.
        int num2 = -1;
        for (int i = 0; i < roadSegmentState.Count; i++)
        {
            if (roadSegmentState[i].endOffset >= offset)
            {
                num2 = i;
                break;
            }
        }
        if (roadSegmentState[num2].segmentSlopeType == slopeType)
        {
            roadSegmentState[num2].startOffset = Mathf.Min(roadSegmentState[num2].startOffset, offset);
            return;
        }
        if (roadSegmentState[num2].startOffset > offset)
        {
            int num3 = num2 - 1;
            if (num3 < 0 || (roadSegmentState[num3].endOffset < offset && roadSegmentState[num3].segmentSlopeType != slopeType))
            {
                AddNewSegment(offset, slopeType);
                return;
            }
            roadSegmentState[num3].endOffset = Mathf.Max(roadSegmentState[num3].endOffset, offset);
            return;
        }
        roadSegmentState.Insert(num2, new RoadSegmentState(roadSegmentState[num2].startOffset, offset, slopeType));
        roadSegmentState[num2 + 1].startOffset = Mathf.Max(roadSegmentState[num2 + 1].startOffset, offset);
    }

    private RoadSegmentState AddNewSegment(float offset, RoadSegmentSlopeType slopeType)
    {
        RoadSegmentState roadSegmentState = new RoadSegmentState(offset, offset, slopeType);
        this.roadSegmentState.Add(roadSegmentState);
        return roadSegmentState;
    }

    public Vector3 CheckZombiePointCondition(Vector3 worldPosition, float stepOffset)
    {
        return worldPosition;
    }

    public Vector3 GetWorldPoint(Vector2 pointOffset)
    {
        return GetWorldPoint(pointOffset.x, pointOffset.y);
    }

    public Vector3 GetWorldPoint(float xOffset, float yOffset)
    {
        return transform.TransformPoint(xOffset, yOffset, 0f);
    }

    /// <summary>
    /// This gives the surface point under xOffset, or the road origin when no collider is hit.
    /// </summary>
    public Vector3 GetWorldPoint(float xOffset)
    {
        Vector2 vector = Raycast(new Vector2(xOffset, 0f));
        if (vector.magnitude > 0f)
        {
            return vector;
        }
        return transform.position;
    }

    /// <summary>
    /// Pushes a spawn point past the gentle stretch it falls in, by at least minOffset. It returns
    /// false outside the path's x range.
    /// </summary>
    public bool CorrectZombieCreatePoint(ref Vector3 oldPosiiton, float minOffset = 0f)
    {
        bool result = false;
        Vector3 v = transform.InverseTransformPoint(oldPosiiton);
        // The last path vert's x is taken as the road's end in local space.
        if (v.x < 0f || v.x > path.pathVerts[path.Count - 1].x)
        {
            return result;
        }
        Vector3 v2 = transform.InverseTransformVector(new Vector3(minOffset, 0f, 0f));
        for (int i = 0; i < roadSegmentState.Count; i++)
        {
            if (roadSegmentState[i].IsInRange(v.x) && (roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.Flat || roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.SmoothSlope))
            {
                v.x = Mathf.Max(roadSegmentState[i].endOffset, v.x + v2.x);
                result = true;
                break;
            }
        }
        if (!result)
        {
            v.x = Mathf.Max(roadSegmentState[roadSegmentState.Count - 1].endOffset, v.x + v2.x);
            oldPosiiton = transform.TransformPoint(v);
            result = true;
        }
        return result;
    }

    public int GetSegmentIndex(float point)
    {
        RoadSegmentSlopeType slope = RoadSegmentSlopeType.Flat;
        return GetSegmentIndex(point, ref slope);
    }

    public int GetSegmentIndex(float point, ref RoadSegmentSlopeType slope)
    {
        for (int i = 0; i < roadSegmentState.Count; i++)
        {
            if (roadSegmentState[i].IsInRange(point))
            {
                slope = roadSegmentState[i].segmentSlopeType;
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Copies the coin settings from the scene before placing the line.
    /// </summary>
    public void CreateCoinLine(SceneData sceneData, ref List<GameObject> itemsList)
    {
        coinPrefab = sceneData.coinPrefab;
        coinCount = sceneData.coinCount;
        coinOffset = sceneData.coinOffset;
        coinSingleMulti = sceneData.coinSingleMulti;
        CreateCoinLine(ref itemsList);
    }

    public void CreateCoinLine(ref List<GameObject> itemsList)
    {
        // The coin spacing is turned into road-local units, so the length check and the offsets
        // work in the same space as the stretch offsets.
        Vector3 vector = new Vector3(coinOffset.x, 0f, 0f);
        vector = base.transform.InverseTransformVector(vector);
        if (smoothSegments.Count == 0)
        {
            CaculateCoinSegmentState();
        }
        List<RoadSegmentState> list = new List<RoadSegmentState>();
        for (int i = 0; i < smoothSegments.Count; i++)
        {
            // A run qualifies only when it is longer than the line. For example, 5 coins with a
            // spacing of 1 need a length above 4.
            if (smoothSegments[i].Length > vector.x * (float)(coinCount - 1))
            {
                list.Add(smoothSegments[i]);
            }
        }
        if (list.Count <= 0)
        {
            return;
        }
        // Taking the modulo of a wider random range still yields an index in [0, list.Count).
        RoadSegmentState roadSegmentState = list[UnityEngine.Random.Range(0, list.Count * 100) % list.Count];
        // The line starts early enough that all coinCount coins stay on the stretch.
        Vector3 vector2 = new Vector3(UnityEngine.Random.Range(roadSegmentState.startOffset, roadSegmentState.endOffset - vector.x * (float)(coinCount - 1)), 0f, 0f);
        Vector2 vector3;
        for (int j = 0; j < coinCount; j++)
        {
            vector3 = Raycast(vector2 + vector * (float)j);
            // No road under this sample: the coin is left out rather than put at the origin.
            if (vector3 == Vector2.zero)
            {
                continue;
            }
            Vector3 position = new Vector3(vector3.x, vector3.y) + Vector3.up * coinOffset.y;
            GameObject gameObject = UnityEngine.Object.Instantiate(coinPrefab, position, Quaternion.identity);
            itemsList.Add(gameObject);
            gameObject.transform.parent = BgCtrl.roadCoinsParent;
            gameObject.name = base.gameObject.name + "CoinLine_Coin" + j.ToString();
            gameObject.transform.position = position;
            // The z of coinOffset scales per coin index; for example, with 0.25 the fourth coin
            // gets 0.75.
            gameObject.GetComponent<ZombieCoin>().ChangeToCoinLine(coinSingleMulti, coinOffset.z * (float)j);
        }
    }
}
