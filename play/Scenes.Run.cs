using UnityEngine;

public static partial class Scenes
{
    /// <summary>The HUD's kill feed: an inactive notice image that each kill notice copies.</summary>
    static void BuildKillFeed(GameUI ui)
    {
        ui.carkillCtrl = Child<BRAVONIA.UI.CarKillInfoCtrl>(ui, "KillFeed");
        ui.carkillCtrl.image = Child<UnityEngine.UI.Image>(ui.carkillCtrl, "Notice", false).gameObject;
        ui.carkillCtrl.image.SetActive(false);
    }
}
