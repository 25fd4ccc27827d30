using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Put on a first-purchase button: it is shown only while FirstPurchaseSingleton offers the first
/// purchase. CheckAllButtonState refreshes every such button.
/// </summary>
public class FirstPurchaseCheckButton : MonoBehaviour
{
    static readonly List<FirstPurchaseCheckButton> buttons = new List<FirstPurchaseCheckButton>();

    void Awake()
    {
        buttons.Add(this);
        CheckButtonState();
    }

    void OnDestroy()
    {
        buttons.Remove(this);
    }

    public void CheckButtonState()
    {
        UnlockTypePanel.ToggleOjectActive(gameObject, FirstPurchaseSingleton.instance.CheckButtonState());
    }

    public static void CheckAllButtonState()
    {
        buttons.RemoveAll(b => b == null);
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].CheckButtonState();
        }
    }
}
