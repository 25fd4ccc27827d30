/*
 * Rounds a transform's local position, rotation and scale to the nearest multiple of a per-axis
 * unit, from the context menu or through the static helpers. All three go through snapVector3,
 * which snaps each component separately with snapFloat.
 */
using UnityEngine;
public class SnapTransformValue : MonoBehaviour
{
    public Vector3 localPositionSnapUnit = Vector3.one * 0.01f;
    public Vector3 localRotationSnapUnit = Vector3.one * 0.01f;

    public Vector3 localScaleSnapUnit = Vector3.one * 0.01f;

    [ContextMenu("SnapValue")]
    public void SnapValue()
    {
        SnapLocalPosition();
        SnapLocalRotaiton();
        SnapLocalScale();
    }
    [ContextMenu("SnapLocalPosition")]
    public void SnapLocalPosition()
    {
        SnapLocalPosition(transform, localPositionSnapUnit);
    }

    [ContextMenu("SnapLocalRotaiton")]
    public void SnapLocalRotaiton()
    {
        SnapLocalRotation(transform, localRotationSnapUnit);
    }

    [ContextMenu("SnapLocalScale")]
    public void SnapLocalScale()
    {
        SnapLocalScale(transform, localScaleSnapUnit);
    }

    public static void SnapLocalPosition(Transform target, Vector3 snapVector3Unit)
    {
        target.localPosition = snapVector3(target.localPosition, snapVector3Unit);
    }

    public static void SnapLocalRotation(Transform target, Vector3 snapVector3Unit)
    {
        // Rotation is snapped on the Euler angles read back from the quaternion, which come out in
        // [0, 360), so they can differ in form from what the Inspector shows.
        target.localRotation = Quaternion.Euler(snapVector3(target.localRotation.eulerAngles, snapVector3Unit));
    }

    public static void SnapLocalScale(Transform target, Vector3 snapVector3Unit)
    {
        target.localScale = snapVector3(target.localScale, snapVector3Unit);
    }

    public static Vector3 snapVector3(Vector3 targetValue, Vector3 snapVector3Unit)
    {
        targetValue.x = snapFloat(targetValue.x, snapVector3Unit.x);
        targetValue.y = snapFloat(targetValue.y, snapVector3Unit.y);
        targetValue.z = snapFloat(targetValue.z, snapVector3Unit.z);
        return targetValue;

    }
    public static float snapFloat(float targetValue, float snapFloatUnit)
    {
        // A unit of zero or below leaves the value unchanged, so there is no division by zero.
        // Example: 0.237 with unit 0.05 gives Round(4.74) = 5, so 0.25.
        if (snapFloatUnit > 0)
        {
            targetValue = Mathf.Round(targetValue / snapFloatUnit) * snapFloatUnit;
        }
        return targetValue;
    }
}
