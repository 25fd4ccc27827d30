using milaTor.Widget;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>
    /// The cover over the garage at the start: a tap anywhere takes it off. If the garage UI came up under it, the
    /// garage goes on as it does with no cover on top (the menu tutorial, the first-purchase check, the daily bonus),
    /// unless a hint that came up under the cover (a customisation tutorial) is waiting.
    /// </summary>
    static void NewCover(GameObject cover)
    {
        GameObject tap = Clickable(cover, "Tap", () =>
        {
            bool shown = GaragePort.single != null && GaragePort.single.garageUIShowHideManage.garageRoot.targetState && !InGameTutorial.IsInTutorial(InGameTutorial.TutorialTarget.None);
            WidgetManager.Instance.Pop(WidgetName.Cover, true);
            if (shown)
            {
                GaragePort.single.ShowGarageUI(1f);
            }
        });
        RectTransform rect = tap.AddComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
    }
}
