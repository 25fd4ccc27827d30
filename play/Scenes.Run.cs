using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The run's pieces of the scene: the HUD's kill feed (an inactive notice image that each kill notice copies) and
    /// the worm's mouth, above the road, where its eggs come out.
    /// </summary>
    static void BuildRun(GameUI ui, Worm worm)
    {
        ui.carkillCtrl = Child<BRAVONIA.UI.CarKillInfoCtrl>(ui, "KillFeed");
        ui.carkillCtrl.image = Child<UnityEngine.UI.Image>(ui.carkillCtrl, "Notice", false).gameObject;
        ui.carkillCtrl.image.SetActive(false);
        worm.eatEffect = Child<Transform>(worm, "Mouth", false).gameObject;
        worm.eatEffect.transform.localPosition = new Vector3(0f, 2f, 0f);
    }
}
