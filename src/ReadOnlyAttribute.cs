using UnityEngine;

/// <summary>
/// Shows a field greyed out in the inspector.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
