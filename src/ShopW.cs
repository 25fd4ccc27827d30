/*
 * Shop widget that shows or hides its in-game-only objects, and on destruction pushes the widget
 * in lastWidgetName back before calling DestroyWidget.
 */
using milaTor.Widget;
using UnityEngine;

public class ShopW : Widget {
    public GameObject[] IngameShow;

    protected override void Awake () {
    }

    public void SetInGameShow (bool _show = true) {
        for (var i = 0; i < IngameShow.Length; i++) {
            IngameShow[i].SetActive (_show);
        }
    }

    public WidgetName lastWidgetName = WidgetName.NullWidget;

    public void HideEvent () {
        // NullWidget means there is nothing to return to.
        if (lastWidgetName != WidgetName.NullWidget) {
            WidgetManager.Instance.Push (lastWidgetName, true, true, false, false, true);
        }
    }
    private void OnDestroy () {
        HideEvent ();
        DestroyWidget ();
    }
}
