/*
 * Copies position and rotation from one transform onto another every frame, each with its own
 * source, destination, and choice of local or world space. On each axis, a positive flag copies
 * the source value scaled by that flag, while a zero or negative flag keeps the destination's own
 * value, so a flag of (1, 0, 1) follows only x and z. Rotations are copied as Euler angles, and
 * tempValue and the target value fields are working values overwritten on every call.
 */
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;
using DG.Tweening;
public class TransformTrack : MonoBehaviour
{
    /// <summary>
    /// 緩衝用
    /// </summary>
    public Vector3 tempValue;
    public Transform targetTrackPositionTransform;
    public Transform currentPositionTransform;
    public Vector3 targetPositionValue;
    public Vector3 trackPositionFlag = Vector3.one;
    public bool trackPositionUseLocalSpace = false;

    public Transform targetTrackRotationTransform;
    public Transform currentRotationTransform;
    public Vector3 targetRotaitionValue;
    public Vector3 trackRotationFlag = Vector3.one;
    public bool trackRotationUseLocalSpace = false;

    public void Reset()
    {
        currentPositionTransform = this.transform;
        currentRotationTransform = this.transform;
    }

    // Update is called once per frame
    public void Update()
    {
        TrackInfo();
    }


    [ContextMenu("TrackInfo")]
    public void TrackInfo()
    {

        // Each half runs only when both of its transforms are set, so position and rotation can be
        // tracked independently.
        if (currentPositionTransform != null && targetTrackPositionTransform != null)
        {
            if (trackPositionUseLocalSpace)
            {
                targetPositionValue = targetTrackPositionTransform.localPosition;
                tempValue = currentPositionTransform.localPosition;
                targetPositionValue = GetTargetValue(targetPositionValue, tempValue, trackPositionFlag);
                currentPositionTransform.localPosition = targetPositionValue;
            }
            else
            {
                targetPositionValue = targetTrackPositionTransform.position;
                tempValue = currentPositionTransform.position;
                targetPositionValue = GetTargetValue(targetPositionValue, tempValue, trackPositionFlag);
                currentPositionTransform.position = targetPositionValue;
            }
        }
        if (currentRotationTransform != null && targetTrackRotationTransform != null)
        {
            if (trackRotationUseLocalSpace)
            {
                targetRotaitionValue = targetTrackRotationTransform.localRotation.eulerAngles;
                // Euler angles in the 0–360 range are multiplied by the flag, so any flag other
                // than 1 scales the wrapped angle; for example, -10 reads as 350, and a flag of
                // 0.5 gives 175.
                tempValue = currentRotationTransform.localRotation.eulerAngles;
                targetRotaitionValue = GetTargetValue(targetRotaitionValue, tempValue, trackRotationFlag);
                currentRotationTransform.localRotation =  Quaternion.Euler(targetRotaitionValue);
            }
            else
            {
                targetRotaitionValue = targetTrackRotationTransform.rotation.eulerAngles;
                tempValue = currentRotationTransform.rotation.eulerAngles;
                targetRotaitionValue = GetTargetValue(targetRotaitionValue, tempValue, trackRotationFlag);
                currentRotationTransform.rotation = Quaternion.Euler(targetRotaitionValue);
            }
        }
    }

    static Vector3 GetTargetValue(Vector3 target, Vector3 source, Vector3 flag)
    {
        // For example, target (2, 3, 4), source (9, 9, 9) and flag (2, 0, 1) give (4, 9, 4).
        target.x = flag.x > 0 ? target.x * flag.x : source.x;
        target.y = flag.y > 0 ? target.y * flag.y : source.y;
        target.z = flag.z > 0 ? target.z * flag.z : source.z;
        return target;
    }


    /// <summary>
    /// 追蹤資訊
    /// </summary>
    /// <param name="items"></param>
    public static void TrackInfo(List<TransformTrack> items)
    {
        // Runs each tracker once, in list order.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].TrackInfo();
        }
    }


}
