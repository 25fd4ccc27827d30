// Colours a set of graphics with an on or an off colour.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ONOFFColors : MonoBehaviour
{
    public List<Graphic> items = new List<Graphic>();
    public Color onColor = Color.white;
    public Color offColor = Color.gray;

    public void SetItemsColor(bool on)
    {
        foreach (var item in items)
        {
            item.color = on ? onColor : offColor;
        }
    }
}
