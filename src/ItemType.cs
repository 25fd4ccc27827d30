/// <summary>
/// Kind of a road or flying pickup.
/// </summary>
public enum ItemType
{
    Nos,
    Add,
    Saw,
}
