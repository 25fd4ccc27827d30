/*
 * Snaps an object onto the surface under or over it by casting a vertical ray through its position
 * and taking the highest qualifying hit. SetTOGround hides the object during the cast so it cannot
 * hit itself, optionally grounds a SetGroundPosition found on the hit object first and casts
 * again, then places the object upOffset above the result. The static overloads all funnel into
 * the last one, which skips triggers and filters hits by GroundPositionType.
 */
using UnityEngine;



internal class SetGroundPosition : MonoBehaviour
{

    public LayerMask groundLayer = 0;
    /// <summary>
    /// Half the ray length: the cast starts this far above the point and runs twice as far down, so
    /// 1 covers one unit above to one unit below.
    /// </summary>
    public int groundDetectOffset = 1;
    public float upOffset = 0.05f;
    public bool setUpDirection = false;
    public bool checkGroudObject;

    public Vector3 groundPosiiton = Vector3.zero;
    public GroundPositionType positionType = GroundPositionType.Both;

    public enum GroundPositionType
    {
        Higher,
        Lower,
        Both
    }




    // Use this for initialization
    void Awake()
    {
        if (setTOGroundInAwake)
        {
            SetTOGround();
        }
    }

    void Start()
    {
        if (setTOGroundStart)
        {
            SetTOGround();
        }
    }

    public bool setTOGroundInAwake = false;
    public bool setTOGroundStart = false;

    [ContextMenu("SetTOGround")]
    public void SetTOGround()
    {
        GetGroundPosition(true, true);
    }



    private Vector3 GetGroundPosition(bool actionFlag, bool hideSelf = true)
    {

        // activeSelf is saved so an object that was already inactive is not switched on
        // afterwards.
        bool currentState = gameObject.activeSelf;
        if (hideSelf)
        {
            // Deactivating disables this object's colliders and its children's, so the ray cannot
            // hit the object itself.
            gameObject.SetActive(false);
        }
        Collider hitCollider = null;

        if (checkGroudObject)
        {

            SetGroundPosition hitObject = null;
            groundPosiiton = GetGroundPosition(gameObject.transform.position, out hitCollider, positionType) + upOffset * Vector3.up;
            if (hitCollider != null)
            {
                hitObject = hitCollider.GetComponentInParent< SetGroundPosition>();
            }
            // The object below is grounded first because its position can change; the cast is then
            // repeated against its new place, and this can chain down a stack of such objects.
            if (hitObject != null)
            {
                hitObject.SetTOGround();
                groundPosiiton = GetGroundPosition(gameObject.transform.position, out hitCollider, positionType) + upOffset * Vector3.up;
            }
        }
        else
        {
            groundPosiiton = GetGroundPosition(gameObject.transform.position, out hitCollider, positionType) + upOffset * Vector3.up;
        }


        if (actionFlag)
        {
            gameObject.transform.position = groundPosiiton;
        }

        if (currentState && hideSelf)
        {
            gameObject.SetActive(true);
        }

        return groundPosiiton;
    }

    Vector3 GetGroundPosition(Vector3 sourcePosition, out Collider groundCollider, GroundPositionType targetPositionType)
    {
        Vector3 normal = Vector3.zero;
        Vector3 result = GetGroundPosition(sourcePosition, groundDetectOffset, (int)groundLayer, ref normal, out groundCollider, targetPositionType);
        if (setUpDirection)
        {
            // The yaw is stored before transform.up is set to the hit normal, which can change it;
            // the world-space turn about Y then undoes the difference, so the object tilts with
            // the slope but keeps its heading.
            float currentRotateValue = transform.rotation.eulerAngles.y;
            transform.up = normal;
            transform.Rotate(0, -(transform.rotation.eulerAngles.y - currentRotateValue), 0, Space.World);
        }
        return result;
    }

    public static Vector3 GetGroundPosition(Vector3 sourcePosition, GroundPositionType targetPositionType = GroundPositionType.Both)
    {
        // The ray runs from 1000 above the point to 1000 below it, as Road.Raycast casts; with
        // float.MaxValue the start would lose the point's height and the length overflow.
        float distanceValue = 1000f;
        int layerMask = -1;
        Collider collider;
        return GetGroundPosition(sourcePosition, distanceValue, layerMask, out collider, targetPositionType);
    }


    public static Vector3 GetGroundPosition(Vector3 sourcePosition, int layerMask, GroundPositionType targetPositionType = GroundPositionType.Both)
    {
        float distanceValue = 1000f;
        Collider collider;
        return GetGroundPosition(sourcePosition, distanceValue, layerMask, out collider, targetPositionType);
    }

    public static Vector3 GetGroundPosition(Vector3 sourcePosition, float detectOffset, int layerMask, GroundPositionType targetPositionType = GroundPositionType.Both)
    {
        Collider collider;
        return GetGroundPosition(sourcePosition, detectOffset, layerMask, out collider, targetPositionType);
    }


    public static Vector3 GetGroundPosition(Vector3 sourcePosition, float detectOffset, int layerMask, out Collider hitCollider, GroundPositionType targetPositionType = GroundPositionType.Both)
    {
        Vector3 normal = Vector3.zero;
        return GetGroundPosition(sourcePosition, detectOffset, layerMask, ref normal, out hitCollider, targetPositionType);
    }


    public static Vector3 GetGroundPosition(Vector3 sourcePosition, float detectOffset, int layerMask, ref Vector3 normal, out Collider hitCollider, GroundPositionType targetPositionType = GroundPositionType.Both)
    {

        Vector3 result = sourcePosition;
        RaycastHit[] hitsResult = null;
        // A mask of 0 or less, such as Everything (-1), uses the overload without a mask. Either
        // way the ray starts detectOffset above the point and runs 2 × detectOffset down: point y
        // 3 with offset 1 covers y 4 to y 2.
        if (layerMask > 0)
        {
            hitsResult = Physics.RaycastAll(sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2, layerMask);
        }
        else
        {
            hitsResult = Physics.RaycastAll(sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2);
        }


        // With no accepted hit, result stays the source point, normal keeps its incoming value and
        // hitCollider is null.
        float highestY = float.MinValue;
        Collider hitCollidercpature = null;
        for (int i = 0; i < hitsResult.Length; i++)
        {
            if (hitsResult[i].collider.isTrigger)
            {
                //Ignore trigger;
                continue;
            }
            // Higher keeps hits at or above the source height, Lower at or below, Both all of
            // them; the highest kept hit wins, so Lower picks the nearest surface beneath the
            // point.
            if (targetPositionType == GroundPositionType.Both
                || (targetPositionType == GroundPositionType.Higher && hitsResult[i].point.y >= sourcePosition.y)
                || (targetPositionType == GroundPositionType.Lower && hitsResult[i].point.y <= sourcePosition.y)
                )
            {

                if (hitsResult[i].point.y >= highestY)
                {
                    result = hitsResult[i].point;
                    normal = hitsResult[i].normal;
                    hitCollidercpature = hitsResult[i].collider;
                    highestY = hitsResult[i].point.y;
                }
            }
        }
        hitCollider = hitCollidercpature;
        return result;

    }

}
