/*
 * Widget that only calls the base DestroyWidget from Unity's OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using milaTor.Widget;
using GameDataEditor;

public class GarageUnlockAnimPanelW : Widget
{
    void OnDestroy()
    {
        base.DestroyWidget();
    }
}
