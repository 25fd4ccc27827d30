// The pet offer shown before leaving the garage (PetBuyW widget).
using UnityEngine;
using UnityEngine.UI;

public class PetBuyPanel : MonoBehaviour
{
    public Button goButton;

    /// <summary>
    /// Set once the garage has added its leave-the-garage listener to goButton.
    /// </summary>
    public bool hasAddAdditionAction { get; set; }
}
