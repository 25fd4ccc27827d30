// The widget shell of the save-me (revive) offer.
using milaTor.Widget;

public class SaveMePanelW : Widget
{
    /// <summary>
    /// Overridden empty so the base Awake logic does not run for this widget.
    /// </summary>
    protected override void Awake () { }

    private void OnDestroy () {
        DestroyWidget ();
    }
}
