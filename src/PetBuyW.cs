/*
 * Widget with an empty Awake override that calls DestroyWidget when its object is destroyed.
 */
using milaTor.Widget;
using UnityEngine;

public class PetBuyW : Widget {
    protected override void Awake () { }

    private void OnDestroy () {
        DestroyWidget ();
    }
}
