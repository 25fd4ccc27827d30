/*
 * Follows a target after other updates each frame, clamping the offset position inside a min–max
 * box and easing the camera toward it.
 */
using UnityEngine;

public class ConstrainedCamera : MonoBehaviour
{
    public Transform target;
    public float smoothing = 5f;

    public Vector3 offset;
    public Vector3 min;
    public Vector3 max;

    void Start()
    {

      
    }
    
    void LateUpdate()
    {
        Vector3 targetCamPos = target.position + offset;

        targetCamPos.x = Mathf.Clamp(targetCamPos.x, min.x, max.x);
        targetCamPos.y = Mathf.Clamp(targetCamPos.y, min.y, max.y);
        targetCamPos.z = Mathf.Clamp(targetCamPos.z, min.z, max.z);

        // Lerp by smoothing * deltaTime closes a fraction of the remaining gap each frame; for
        // example, 5 * 0.02 = 0.1 moves the camera 10% of the way.
        transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
    }

}
