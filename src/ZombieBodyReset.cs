using UnityEngine;

/// <summary>
/// A ragdoll part that keeps its rest pose, so a pooled ragdoll can be put back together.
/// </summary>
public class ZombieBodyReset : MonoBehaviour
{
    Vector3 localPosition;
    Quaternion localRotation;

    void Awake()
    {
        localPosition = transform.localPosition;
        localRotation = transform.localRotation;
    }

    public void SetActive()
    {
        gameObject.SetActive(true);
    }

    public void ResetBody()
    {
        transform.localPosition = localPosition;
        transform.localRotation = localRotation;
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        if (body != null)
        {
            body.velocity = Vector2.zero;
            body.angularVelocity = 0;
        }
    }
}
