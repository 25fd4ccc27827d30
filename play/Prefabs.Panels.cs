using BRAVONIA.UI;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panels' closes, the rank panel's table and form and the daily bonus day row, as the widget prefabs hold them.
/// </summary>
public static partial class Prefabs
{
    static GameObject WidgetPrefab(WidgetName id)
    {
        return Resources.Load<GameObject>(WidgetManager.PrefabFolder + id);
    }

    /// <summary>A button on the panel that closes it, as ItemsTipW.CloseTip closes its own.</summary>
    static Button CloseButton(GameObject panel, string name, WidgetName id)
    {
        return Clickable(panel, name, () => WidgetManager.Instance.Pop(id, true)).GetComponent<Button>();
    }

    /// <summary>
    /// Each panel's close: the daily missions' back and background (the background behind the bars), the
    /// achievement panel's back that its MissionSystemCtrl shows while it is on top, and a close on the others.
    /// </summary>
    static void NewPanelCloses()
    {
        foreach (WidgetName id in new[] { WidgetName.RankPanel, WidgetName.DailyBonusPanel, WidgetName.SettingPanel, WidgetName.FirstPurchasePanel, WidgetName.ShopPanle })
        {
            CloseButton(WidgetPrefab(id), "Close", id);
        }
        DailyMissionPanel missions = WidgetPrefab(WidgetName.DailyMissionPanel).GetComponent<DailyMissionPanel>();
        missions.BgCloseButton = CloseButton(missions.gameObject, "BgClose", WidgetName.DailyMissionPanel);
        missions.BgCloseButton.transform.SetAsFirstSibling();
        missions.backButton = CloseButton(missions.gameObject, "Back", WidgetName.DailyMissionPanel);
        GameObject achievements = WidgetPrefab(WidgetName.AchievementPanel);
        achievements.GetComponentInChildren<MissionSystemCtrl>(true).ingameBackButton = CloseButton(achievements, "Back", WidgetName.AchievementPanel).gameObject;
    }

    /// <summary>
    /// The rank panel: the top-ten table of ten rows (name, score, distance) and the new-score form, both hidden
    /// until Top10PanelW.Start shows one; the form's submit shows this same table.
    /// </summary>
    static void NewTopTen(GameObject panel)
    {
        Top10PanelW top10 = panel.GetComponent<Top10PanelW>();
        TopTenCtrl table = top10.topTenCtrl = New<TopTenCtrl>("Table", panel.transform);
        table.nameTexts = new Text[10];
        table.scoreTexts = new Text[10];
        table.distanceTexts = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            Transform row = New<Transform>("Row" + (i + 1), table.transform);
            table.nameTexts[i] = New<Text>("Name", row);
            table.scoreTexts[i] = New<Text>("Score", row);
            table.distanceTexts[i] = New<Text>("Distance", row);
        }
        table.gameObject.SetActive(false);
        NewScore form = top10.newScore = New<NewScore>("NewScore", panel.transform);
        form.topTenCtrl = table;
        form.gameObject.SetActive(false);
    }

    /// <summary>
    /// The daily bonus panel's day row: the days in a horizontal layout that scrolls, moved by DayLayoutMove on
    /// the panel's root so that today shows.
    /// </summary>
    static void NewDayRow(GameObject panel)
    {
        ScrollRect scroll = New<ScrollRect>("Scroll", panel.transform);
        RectTransform row = scroll.content = New<RectTransform>("Days", scroll.transform);
        DayLayoutMove move = panel.AddComponent<DayLayoutMove>();
        move.LayoutRoot = row;
        move.dailyBonusControl = panel.GetComponent<DailyBonusControl>();
        move.horizontalLayoutGroup = row.gameObject.AddComponent<HorizontalLayoutGroup>();
        foreach (OneDayItem day in move.dailyBonusControl.dayList)
        {
            day.gameObject.AddComponent<RectTransform>();
            day.transform.SetParent(row, false);
        }
    }
}
