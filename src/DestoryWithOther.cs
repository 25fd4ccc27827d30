using UnityEngine;

/// <summary>
/// Destroys its own object once obj is gone.
/// </summary>
public class DestoryWithOther : MonoBehaviour
{
    public GameObject obj;

    void LateUpdate()
    {
        if (obj == null)
        {
            Destroy(gameObject);
        }
    }
}
