// Marks where flying rewards end (the counter they add to), found by its type.
using UnityEngine;

public class FinalPosition : MonoBehaviour
{
    public enum PositionType
    {
        Money,
        LotteryCoin,
    }

    public PositionType positionType;

    /// <summary>
    /// Returns null when no active marker of that type is in the scene.
    /// </summary>
    public static FinalPosition GetFinalPosition(PositionType type)
    {
        foreach (var position in FindObjectsOfType<FinalPosition>())
        {
            if (position.positionType == type)
            {
                return position;
            }
        }
        return null;
    }
}
