using PathologicalGames;
using UnityEngine;

/// <summary>
/// The pooled car explosion: its parts are put back together and thrown, toward a target (the
/// worm's mouth) or up and outward, with a strength scaled by count; it returns to the pool after
/// lifeTime.
/// </summary>
public class CarExplorer : MonoBehaviour
{
    public Rigidbody2D[] parts;
    public float force = 5f;
    public float lifeTime = 3f;
    Vector3[] localPositions;
    Quaternion[] localRotations;

    void Awake()
    {
        if (parts == null || parts.Length == 0)
        {
            parts = GetComponentsInChildren<Rigidbody2D>(true);
        }
        localPositions = new Vector3[parts.Length];
        localRotations = new Quaternion[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            localPositions[i] = parts[i].transform.localPosition;
            localRotations[i] = parts[i].transform.localRotation;
        }
    }

    public void ClearExplorer(Vector3 target, int count, bool toTarget)
    {
        for (int i = 0; i < parts.Length; i++)
        {
            Transform part = parts[i].transform;
            part.localPosition = localPositions[i];
            part.localRotation = localRotations[i];
            part.gameObject.SetActive(true);
            Vector2 dir = toTarget ? (Vector2)(target - part.position) : new Vector2(Random.Range(-1f, 1f), 1f);
            parts[i].velocity = dir.normalized * force * count;
            parts[i].angularVelocity = Random.Range(-360f, 360f);
        }
        CancelInvoke("Despawn");
        Invoke("Despawn", lifeTime);
    }

    void Despawn()
    {
        PoolManager.Pools["Pool"].Despawn(transform);
    }
}
