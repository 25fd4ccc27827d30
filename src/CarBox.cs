using UnityEngine;

/// <summary>
/// A box of car parts offered for choosing (InGame.OnPartsChoose).
/// </summary>
public class CarBox : MonoBehaviour
{
}
