using UnityEngine;

/// <summary>
/// Marker of the next station on the road; keeps the scaled distances of the next and the previous
/// station for the distance display.
/// </summary>
public class NestStation : MonoBehaviour
{
    public static NestStation nextStation;
    public float targetScalePosition;
    public float preScalePosition;

    void Awake()
    {
        nextStation = this;
    }

    public void SetStationPosition(float scaleDistance)
    {
        preScalePosition = targetScalePosition;
        targetScalePosition = scaleDistance;
        transform.SetPX(InGame.single.GetRealPosition(scaleDistance));
    }
}
