using UnityEngine;

/// <summary>
/// A ragdoll part that keeps its rest pose, so a pooled ragdoll can be put back together: its
/// place, its layer (a hit moves parts to "OnlyWithRoad") and its joint (broken on death).
/// </summary>
public class ZombieBodyReset : MonoBehaviour
{
    Vector3 localPosition;
    Quaternion localRotation;
    int layer;

    void Awake()
    {
        localPosition = transform.localPosition;
        localRotation = transform.localRotation;
        layer = gameObject.layer;
    }

    public void SetActive()
    {
        gameObject.SetActive(true);
    }

    public void ResetBody()
    {
        transform.localPosition = localPosition;
        transform.localRotation = localRotation;
        gameObject.layer = layer;
        foreach (Joint2D joint in GetComponents<Joint2D>())
        {
            joint.enabled = true;
        }
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        if (body != null)
        {
            body.velocity = Vector2.zero;
            body.angularVelocity = 0;
        }
    }
}
