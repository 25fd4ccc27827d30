/// <summary>
/// Names a transform property, how to adjust it and in which space; Addition equals add.
/// </summary>
public enum TransformProperties
{
    Position,
    Rotaition,
    Scale
}

public enum TransformAdjustCalculation
{
    add,
    multiply,
    Divide,
    SetValue,
    Addition = add
}

public enum TransformAdjustSpace
{
    Self,
    Local,
    World
}
