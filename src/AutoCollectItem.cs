/*
 * Pulls an object toward a target transform one step per MoveDelta call. It registers itself with
 * InGame.single in Start. A step runs only while the component is enabled, has a target and is in
 * view. Each step changes only the distance and keeps the direction from the target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class AutoCollectItem : MonoBehaviour
{
    public float nearDistanceLerpSpeed = 5;
    public float farDistanceLerpSpeed = 30;
    public float showOffsetRequire = 2;
    public bool isRewardItem;
    public bool requireInScreenView = true;
    public bool allowBehideScreen = true;
    [SerializeField]
    [ReadOnly]
    public float currentDistance = -1;
    [SerializeField]
    [ReadOnly]
    public float preDistance = -1;
    public Transform target;



    void Start()
    {
        InGame.single.AddAutoCollectItem(this);
    }

    public void MoveDelta()
    {
        if (enabled && target != null && inScreenView)
        {
            currentDistance = Vector3.Distance(transform.position, target.transform.position);
            if (preDistance < 0)
            {
                preDistance = currentDistance;
            }
            // Far branch when the item is left of the target on x or farther than
            // nearDistanceLerpSpeed used as a distance. For example, preDistance 10,
            // farDistanceLerpSpeed 30 and deltaTime 0.02 give Lerp factor 0.6, so the distance
            // becomes 4. Otherwise the distance drops by a fixed 5 * 0.02 = 0.1 per step.
            if (transform.position.x < target.position.x || currentDistance > nearDistanceLerpSpeed)
            {
                currentDistance = Mathf.Lerp(preDistance, 0, farDistanceLerpSpeed * Time.deltaTime);
            }
            else
            {
                currentDistance = Mathf.MoveTowards(preDistance, 0, nearDistanceLerpSpeed * Time.deltaTime);
            }
            // Places the item at the new distance along its current line to the target.
            transform.position = target.position + ((transform.position - target.position).normalized * currentDistance);

            preDistance = currentDistance;
        }
    }

    /// <summary>
    /// Returns float.MaxValue when disabled or without a target, so such items rank farthest in any
    /// distance comparison.
    /// </summary>
    public float DistanceOffset()
    {
        if (!enabled || target == null)
        {
            return float.MaxValue;
        }
        return Vector3.Distance(target.position, this.transform.position);
    }

    public bool inScreenView
    {
        get
        {
            if (enabled)
            {
                if (requireInScreenView)
                {
                    // An item left of the car on x counts as in view without a screen check.
                    if (allowBehideScreen && InGame.single.car.transform.position.x > transform.position.x)
                    {
                        return true;
                    }
                    // Both the position and a point showOffsetRequire units to its right must be
                    // on screen.
                    return InGame.single.CheckInScreen(transform.position) && InGame.single.CheckInScreen(transform.position + (Vector3.right * showOffsetRequire));
                }
                return true;
            }
            return false;

        }
    }
}
