/*
 * Splits a Ferr2D terrain road into stretches along its local x axis by how steep each one is, and
 * uses those stretches to correct spawn positions and to place coin lines. CaculateSegmentState
 * samples the smoothed path vertices and raycasts down onto the road's own collider to measure the
 * incline at each one. AddSegment folds the results into the ordered roadSegmentState list.
 * CaculateCoinSegmentState then joins the Flat and SmoothSlope stretches into longer runs, and
 * CreateCoinLine picks from those runs. CorrectZombieCreatePoint and GetSegmentIndex read
 * roadSegmentState, so they depend on CaculateSegmentState having filled it.
 */
using Ferr;
using System;
using System.Collections.Generic;

using UnityEngine;

public class Road : MonoBehaviour
{
    /// <summary>
    /// A stretch of road along the road's local x axis, from startOffset to endOffset, with one
    /// slope class.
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
        /// Both ends count, so an offset on a shared boundary matches the earlier stretch first in
        /// a forward scan such as GetSegmentIndex.
        /// </summary>
        public bool IsInRange(float offset)
        {
            return startOffset <= offset && offset <= endOffset;
        }

        public string ToString()
        {
            return "(" + startOffset.ToString() + "," + endOffset.ToString() + "," + segmentSlopeType.ToString() + ")";
        }
    }

    /// <summary>
    /// DetectSegment picks the class by the surface's angle from the road's right axis: Flat below
    /// 30 degrees, SmoothSlope from 30 to below 45, and abrupt at 45 or more, split by whether the
    /// surface rises to the right.
    /// </summary>
    public enum RoadSegmentSlopeType
    {
        Flat,
        SmoothSlope,
        abruptSlopeUp,
        abruptSlopeDown
    }

    public Ferr2DT_PathTerrain terrain;

    public Ferr2D_Path path;

    /// <summary>
    /// Ordered by offset and built only through AddSegment; read by CaculateCoinSegmentState,
    /// CorrectZombieCreatePoint and GetSegmentIndex.
    /// </summary>
    public List<RoadSegmentState> roadSegmentState = new List<RoadSegmentState>();

    /// <summary>
    /// Runs of neighbouring Flat and SmoothSlope stretches, where coin lines may be placed.
    /// </summary>
    public List<RoadSegmentState> smoothSegments = new List<RoadSegmentState>();

    public bool isUse = true;

    public int coinCount = 5;

    public int coinSingleMulti = 2;

    /// <summary>
    /// x is the coin spacing along the road in world units, y the height above the surface, and z a
    /// per-coin step passed to ZombieCoin.ChangeToCoinLine.
    /// </summary>
    public Vector3 coinOffset = new Vector3(1f, 1f, 0.25f);

    public GameObject coinPrefab;

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so both references
    /// default to components on the same GameObject.
    /// </summary>
    private void Reset()
    {
        terrain = gameObject.GetComponent<Ferr2DT_PathTerrain>();
        path = gameObject.GetComponent<Ferr2D_Path>();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Rebuilds the whole stretch list from scratch and then refreshes the coin runs, so the two
    /// lists stay in step.
    /// </summary>
    [ContextMenu("CaculateSegmentState")]
    public void CaculateSegmentState()
    {
        // Rebuilding the collider first makes the downward raycasts in DetectSegment hit the
        // terrain's current shape.
        terrain.RecreateCollider();
        roadSegmentState.Clear();
        // Uses the terrain's own smoothing settings so the samples follow the drawn surface; the
        // vertices are in the road's local space.
        List<Vector2> verts = path.GetVerts(terrain.smoothPath, terrain.splitDist, terrain.splitCorners);
        Debug.Log(gameObject.name + " --> smooth Verts Count : " + verts.Count + " --> Source Verts: " + path.Count);
        for (int i = 0; i < verts.Count; i++)
        {
            RoadSegmentSlopeType type = RoadSegmentSlopeType.Flat;
            // The end vertices are always Flat; only interior vertices are measured.
            if (i != 0 && i != verts.Count - 1)
            {
                type = DetectSegment(verts[i]);
            }
            AddSegment(verts[i].x, type);
        }
        CaculateCoinSegmentState();
    }

    /// <summary>
    /// Walks the stretches in order and skips abrupt ones. A Flat or SmoothSlope stretch joins the
    /// current run when it starts no more than 0.1 past the run's end; otherwise it starts a new
    /// run. Example: run [0,5] and a Flat [5.05,8] join into [0,8], but a Flat [6,8] after an
    /// abrupt [5,6] starts a new run.
    /// </summary>
    [ContextMenu("CaculateCoinSegmentState")]
    public void CaculateCoinSegmentState()
    {
        smoothSegments.Clear();
        for (int i = 0; i < roadSegmentState.Count; i++)
        {
            if (roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.Flat || roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.SmoothSlope)
            {
                if (smoothSegments.Count == 0 || smoothSegments[smoothSegments.Count - 1].endOffset < roadSegmentState[i].startOffset - 0.1f)
                {
                    smoothSegments.Add(new RoadSegmentState(roadSegmentState[i]));
                    continue;
                }
                smoothSegments[smoothSegments.Count - 1].endOffset = roadSegmentState[i].endOffset;
                RoadSegmentSlopeType runSlopeType = smoothSegments[smoothSegments.Count - 1].segmentSlopeType;
                // A run turns SmoothSlope as soon as any SmoothSlope stretch joins it and never
                // returns to Flat.
                runSlopeType = ((roadSegmentState[i].segmentSlopeType != RoadSegmentSlopeType.Flat) ? RoadSegmentSlopeType.SmoothSlope : runSlopeType);
                smoothSegments[smoothSegments.Count - 1].segmentSlopeType = runSlopeType;
            }
        }
    }

    /// <summary>
    /// Measures the incline at a local point by raycasting at it and 0.2 local units to its right,
    /// then comparing the chord between the two hits with the road's right axis. If either ray
    /// misses, the point counts as Flat.
    /// </summary>
    private RoadSegmentSlopeType DetectSegment(Vector2 point, float stepForward = 0.2f)
    {
        RoadSegmentSlopeType result = RoadSegmentSlopeType.Flat;
        Vector3 hitPoint = Raycast(point);
        Vector3 nextHitPoint = Raycast(point + Vector2.right * stepForward);
        if (hitPoint.magnitude > 0f && nextHitPoint.magnitude > 0f)
        {
            Vector3 slopeDirection = nextHitPoint - hitPoint;
            slopeDirection.Normalize();
            // Flipping a leftward chord keeps the angle between 0 and 90 degrees. The angle then
            // only measures steepness, and the sign of y tells up from down.
            if (slopeDirection.x < 0f)
            {
                slopeDirection *= -1f;
            }
            float angle = Vector3.Angle(slopeDirection, transform.right);
            // Example: a chord of (1, 0.5) is about 26.6 degrees and Flat; (1, 0.8) is about 38.7
            // degrees and SmoothSlope; (1, -1) is 45 degrees and abruptSlopeDown.
            result = ((!(angle < 30f)) ? ((!(angle < 45f)) ? ((!(slopeDirection.y > 0f)) ? RoadSegmentSlopeType.abruptSlopeDown : RoadSegmentSlopeType.abruptSlopeUp) : RoadSegmentSlopeType.SmoothSlope) : RoadSegmentSlopeType.Flat);
            Debug.Log(gameObject.name + " --> Detect :" + point.ToString() + " ---> slopeDirection: " + slopeDirection + " --> Angle :" + angle + " --> Type :" + result);
        }
        else
        {
            Debug.Log(gameObject.name + " --> Detect None Collider :" + point);
        }
        return result;
    }

    /// <summary>
    /// Casts straight down from 1000 units above the point along the road's up axis. It returns the
    /// first hit in the result array whose collider belongs to this road or one of its children,
    /// passing over other colliders. With no such hit it returns Vector2.zero, which callers treat
    /// as a miss.
    /// </summary>
    public Vector2 Raycast(Vector2 point)
    {
        Vector3 origin = GetWorldPoint(point) + transform.up * 1000f;
        Vector3 direction = -transform.up;
        RaycastHit2D[] hits = Physics2D.RaycastAll(origin, direction);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.gameObject == gameObject || hits[i].collider.gameObject.transform.IsChildOf(gameObject.transform))
            {
                return hits[i].point;
            }
        }
        return Vector2.zero;
    }

    /// <summary>
    /// Folds one sampled vertex into the ordered list, so a vertex's type covers the road from that
    /// vertex up to the next vertex of a different type.
    /// </summary>
    private void AddSegment(float offset, RoadSegmentSlopeType slopeType)
    {
        Debug.Log(gameObject.name + " --> Offset : " + offset + " --> " + slopeType);
        int lastIndex = roadSegmentState.Count - 1;
        if (lastIndex < 0)
        {
            AddNewSegment(offset, slopeType);
            return;
        }
        // The vertex lies past the last stretch. Example: last stretch Flat [0,3] and a
        // SmoothSlope vertex at 5: the Flat stretch grows to [0,5] and a SmoothSlope [5,5] starts;
        // a later SmoothSlope vertex at 7 makes it [5,7].
        if (roadSegmentState[lastIndex].endOffset < offset)
        {
            if (roadSegmentState[lastIndex].segmentSlopeType == slopeType)
            {
                roadSegmentState[lastIndex].endOffset = Mathf.Max(roadSegmentState[lastIndex].endOffset, offset);
                return;
            }
            roadSegmentState[lastIndex].endOffset = Mathf.Max(roadSegmentState[lastIndex].endOffset, offset);
            RoadSegmentState segment = AddNewSegment(offset, slopeType);
            segment.startOffset = roadSegmentState[lastIndex].endOffset;
            return;
        }
        // The first stretch that ends at or past the offset holds it, or lies just after it; the
        // last stretch always qualifies here.
        int holderIndex = -1;
        for (int i = 0; i < roadSegmentState.Count; i++)
        {
            if (roadSegmentState[i].endOffset >= offset)
            {
                holderIndex = i;
                break;
            }
        }
        // A vertex that falls back into or before a stretch of its own type only widens that
        // stretch to the left.
        if (roadSegmentState[holderIndex].segmentSlopeType == slopeType)
        {
            roadSegmentState[holderIndex].startOffset = Mathf.Min(roadSegmentState[holderIndex].startOffset, offset);
            return;
        }
        if (roadSegmentState[holderIndex].startOffset > offset)
        {
            int previousIndex = holderIndex - 1;
            if (previousIndex < 0 || (roadSegmentState[previousIndex].endOffset < offset && roadSegmentState[previousIndex].segmentSlopeType != slopeType))
            {
                AddNewSegment(offset, slopeType);
                return;
            }
            // The earlier stretch cannot already reach the vertex, or it would have been chosen as
            // holder, so here it shares the vertex's type and is extended up to it.
            roadSegmentState[previousIndex].endOffset = Mathf.Max(roadSegmentState[previousIndex].endOffset, offset);
            return;
        }
        // The vertex lies inside a stretch of another type, so the part to its left is split off
        // under the vertex's type. Example: holder Flat [2,6] and a SmoothSlope vertex at 4 give
        // SmoothSlope [2,4] followed by Flat [4,6].
        roadSegmentState.Insert(holderIndex, new RoadSegmentState(roadSegmentState[holderIndex].startOffset, offset, slopeType));
        roadSegmentState[holderIndex + 1].startOffset = Mathf.Max(roadSegmentState[holderIndex + 1].startOffset, offset);
    }

    /// <summary>
    /// Starts a zero-length stretch; AddSegment grows it as later vertices arrive.
    /// </summary>
    private RoadSegmentState AddNewSegment(float offset, RoadSegmentSlopeType slopeType)
    {
        RoadSegmentState segment = new RoadSegmentState(offset, offset, slopeType);
        this.roadSegmentState.Add(segment);
        return segment;
    }

    public Vector3 CheckZombiePointCondition(Vector3 worldPosition, float stepOffset)
    {
        return worldPosition;
    }

    public Vector3 GetWorldPoint(Vector2 pointOffset)
    {
        return GetWorldPoint(pointOffset.x, pointOffset.y);
    }

    /// <summary>
    /// Converts local road coordinates to world space through the road transform's position,
    /// rotation and scale.
    /// </summary>
    public Vector3 GetWorldPoint(float xOffset, float yOffset)
    {
        return transform.TransformPoint(xOffset, yOffset, 0f);
    }

    /// <summary>
    /// Gives the world point on the road surface at local x, found by Raycast; falls back to the
    /// road's own position when nothing of this road is hit.
    /// </summary>
    public Vector3 GetWorldPoint(float xOffset)
    {
        Vector2 hitPoint = Raycast(new Vector2(xOffset, 0f));
        if (hitPoint.magnitude > 0f)
        {
            return hitPoint;
        }
        return transform.position;
    }

    public bool CorrectZombieCreatePoint(ref Vector3 oldPosiiton, float minOffset = 0f)
    {
        bool result = false;
        Vector3 localPosition = transform.InverseTransformPoint(oldPosiiton);
        // Points before the local origin or past the last path vertex's x are off this road, so
        // false is returned and the position stays as it was.
        if (localPosition.x < 0f || localPosition.x > path.pathVerts[path.Count - 1].x)
        {
            return result;
        }
        // minOffset is a world length along the road; converting it to a local vector keeps the
        // shift the same world distance on a scaled or rotated road.
        Vector3 localMinOffset = transform.InverseTransformVector(new Vector3(minOffset, 0f, 0f));
        for (int i = 0; i < roadSegmentState.Count; i++)
        {
            if (roadSegmentState[i].IsInRange(localPosition.x) && (roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.Flat || roadSegmentState[i].segmentSlopeType == RoadSegmentSlopeType.SmoothSlope))
            {
                localPosition.x = Mathf.Max(roadSegmentState[i].endOffset, localPosition.x + localMinOffset.x);
                result = true;
                break;
            }
        }
        if (!result)
        {
            // No smooth stretch holds the point, so it is pushed forward to at least the end of
            // the last stretch, or further if minOffset reaches further. Example: last end 40,
            // local x 38 and local minOffset 5 give x = max(40, 43) = 43.
            localPosition.x = Mathf.Max(roadSegmentState[roadSegmentState.Count - 1].endOffset, localPosition.x + localMinOffset.x);
            oldPosiiton = transform.TransformPoint(localPosition);
            result = true;
        }
        return result;
    }

    public int GetSegmentIndex(float point)
    {
        RoadSegmentSlopeType slope = RoadSegmentSlopeType.Flat;
        return GetSegmentIndex(point, ref slope);
    }

    /// <summary>
    /// Scans forward for the first stretch whose inclusive range holds point and writes its slope
    /// into slope. Returns -1 and leaves slope unchanged when no stretch holds it.
    /// </summary>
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
    /// Copies the scene's coin settings over this road's inspector values before placing the line.
    /// </summary>
    public void CreateCoinLine(SceneData sceneData, ref List<GameObject> itemsList)
    {
        coinPrefab = sceneData.coinPrefab;
        coinCount = sceneData.coinCount;
        coinOffset = sceneData.coinOffset;
        coinSingleMulti = sceneData.coinSingleMulti;
        CreateCoinLine(ref itemsList);
    }

    /// <summary>
    /// Places one straight line of coinCount coins on a randomly chosen smooth run. Each coin is
    /// dropped onto the surface by Raycast and lifted by coinOffset.y along world up.
    /// </summary>
    public void CreateCoinLine(ref List<GameObject> itemsList)
    {
        Vector3 coinStep = new Vector3(coinOffset.x, 0f, 0f);
        // The world spacing becomes local units, because stretch offsets are local x values.
        coinStep = base.transform.InverseTransformVector(coinStep);
        if (smoothSegments.Count == 0)
        {
            // Builds the runs on demand when CaculateCoinSegmentState has not filled them yet.
            CaculateCoinSegmentState();
        }
        List<RoadSegmentState> longSegments = new List<RoadSegmentState>();
        for (int i = 0; i < smoothSegments.Count; i++)
        {
            // Keeps only runs strictly longer than the line's span. Example: spacing 1 with 5
            // coins needs a run longer than 4 local units, so a run of exactly 4 is left out.
            if (smoothSegments[i].Length > coinStep.x * (float)(coinCount - 1))
            {
                longSegments.Add(smoothSegments[i]);
            }
        }
        if (longSegments.Count <= 0)
        {
            return;
        }
        // Taking the modulo of a wider random range still yields an index in [0, longSegments.Count).
        RoadSegmentState segment = longSegments[UnityEngine.Random.Range(0, longSegments.Count * 100) % longSegments.Count];
        // The line starts early enough that all coinCount coins stay on the stretch.
        Vector3 lineStart = new Vector3(UnityEngine.Random.Range(segment.startOffset, segment.endOffset - coinStep.x * (float)(coinCount - 1)), 0f, 0f);
        Vector2 hitPoint;
        for (int j = 0; j < coinCount; j++)
        {
            hitPoint = Raycast(lineStart + coinStep * (float)j);
            // No road under this sample: the coin is left out rather than put at the origin.
            if (hitPoint == Vector2.zero)
            {
                continue;
            }
            Vector3 position = new Vector3(hitPoint.x, hitPoint.y) + Vector3.up * coinOffset.y;
            GameObject coin = UnityEngine.Object.Instantiate(coinPrefab, position, Quaternion.identity);
            itemsList.Add(coin);
            coin.transform.parent = BgCtrl.roadCoinsParent;
            coin.name = base.gameObject.name + "CoinLine_Coin" + j.ToString();
            coin.transform.position = position;
            // Coin j receives coinOffset.z times j; with z = 0.25 the first three coins get 0,
            // 0.25 and 0.5.
            coin.GetComponent<ZombieCoin>().ChangeToCoinLine(coinSingleMulti, coinOffset.z * (float)j);
        }
    }
}
