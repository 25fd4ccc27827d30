/*
 * Widget with an empty Awake override that calls DestroyWidget when its object is destroyed.
 */
using milaTor.Widget;
using UnityEngine;

public class SpinePizzaWheelPanelW : Widget {
	protected override void Awake () {
	}

    private void OnDestroy()
    {
        DestroyWidget ();
    }
}
