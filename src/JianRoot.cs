using UnityEngine;

/// <summary>
/// Anchor of a ground effect on the road; InGame.AddGroundEffect replaces its effect with the
/// current scene's.
/// </summary>
public class JianRoot : MonoBehaviour
{
    public Transform effect;
}
