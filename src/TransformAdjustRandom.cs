/*
 * Picks a random adjustValue on each axis between the start and end values and applies it through
 * the inherited calculation, once at Start and again on each context-menu call.
 */
using UnityEngine;

/// <summary>
/// 以隨機範圍的數值調整Transform
/// </summary>
public class TransformAdjustRandom : TransformAdjust
{
    public Vector3 randomStartValue;
    public Vector3 randomEndValue;

    void Start()
    {
        RandomValue();
    }

    [ContextMenu("RandomValue")]
    public void RandomValue()
    {
        adjustValue = new Vector3(Random.Range(randomStartValue.x, randomEndValue.x), Random.Range(randomStartValue.y, randomEndValue.y), Random.Range(randomStartValue.z, randomEndValue.z));
        Adjust();
    }
}
