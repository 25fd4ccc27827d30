/*
 * Checks two garage screens end to end: the top-ten rank panel, whose scores are kept in
 * PlayerPrefs, and the horizontal car list built on EnhancedScroller. Each test wires the
 * components' public references by hand through Child and Texts. It then runs frames and clicks
 * through StandIn and reads back texts, active flags and saved keys. The top-ten test depends on
 * call order, because each RankPanel call submits one run and later calls see the table the
 * earlier ones left.
 */
using System.Collections.Generic;
using BRAVONIA.UI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageUiTests : StandInTest
{
    /// <summary>
    /// Creates a GameObject with the given name, parents it under parent and returns the component
    /// added to it.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Returns n Text children named t0 to t(n-1); the callers use ten of them for each of the
    /// name, score and distance columns.
    /// </summary>
    static Text[] Texts(GameObject parent, int n)
    {
        Text[] texts = new Text[n];
        for (int i = 0; i < n; i++)
        {
            texts[i] = Child<Text>(parent, "t" + i);
        }
        return texts;
    }

    /// <summary>
    /// The rank panel opened after a run (GameUI.OnSubmit): a new top-ten score gets the entry
    /// form, named and submitted by the player; any other score gets the table.
    /// </summary>
    static Top10PanelW RankPanel(int score, string playerName)
    {
        GameObject root = new GameObject("RankPanel");
        Top10PanelW panel = root.AddComponent<Top10PanelW>();
        panel.topTenCtrl = Child<TopTenCtrl>(root, "table");
        panel.topTenCtrl.nameTexts = Texts(panel.topTenCtrl.gameObject, 10);
        panel.topTenCtrl.scoreTexts = Texts(panel.topTenCtrl.gameObject, 10);
        panel.topTenCtrl.distanceTexts = Texts(panel.topTenCtrl.gameObject, 10);
        NewScore form = panel.newScore = Child<NewScore>(root, "form");
        form.nameInput = Child<InputField>(form.gameObject, "name");
        form.scoreText = Child<Text>(form.gameObject, "score");
        form.distanceText = Child<Text>(form.gameObject, "distance");
        form.submitButton = Child<Button>(form.gameObject, "submit");
        form.topTenCtrl = panel.topTenCtrl;
        // The table and the form both start inactive, so whichever one is active after the two
        // frames below is the one the panel chose for this score.
        panel.topTenCtrl.gameObject.SetActive(false);
        form.gameObject.SetActive(false);
        panel.score = score;
        // The distance is half the score, so a score of 550 is saved with distance 275, which the
        // PlayerPrefs check in the first test relies on.
        panel.distance = score / 2f;
        StandIn.RunFrames(2);
        if (form.gameObject.activeSelf)
        {
            form.nameInput.text = playerName;
            StandIn.Click(form.submitButton.gameObject);
        }
        return panel;
    }

    [Fact]
    public void TopTenKeepsTheTenBestRunsInPlayerPrefs()
    {
        // Ten runs scoring 100 to 1000 fill the table. Each panel is destroyed so that only one
        // panel is live at a time.
        for (int score = 100; score <= 1000; score += 100)
        {
            Object.Destroy(RankPanel(score, "P" + score).gameObject);
        }
        // 550 beats the lowest entry, 100, so it enters at index 5. The table becomes 1000, 900,
        // 800, 700, 600, 550, 500, 400, 300, 200, and 100 drops out.
        Assert.True(TopTenCtrl.DetectIsTopTen(550));
        Object.Destroy(RankPanel(550, "New").gameObject);

        // The lowest kept score is now 200, so 150 gets the table instead of the form.
        Assert.False(TopTenCtrl.DetectIsTopTen(150));
        Top10PanelW low = RankPanel(150, "Low");
        Assert.False(low.newScore.gameObject.activeSelf);
        Assert.True(low.topTenCtrl.gameObject.activeSelf);
        Assert.Equal("P1000", low.topTenCtrl.nameTexts[0].text);
        Assert.Equal("New", low.topTenCtrl.nameTexts[5].text);
        Assert.Equal("200", low.topTenCtrl.scoreTexts[9].text);
        Assert.Equal(275, PlayerPrefs.GetInt("TopTen_Distance5"));
        // Only rank keys 0 to 9 exist; no eleventh entry is saved.
        Assert.False(PlayerPrefs.HasKey("TopTen_Score10"));
        Assert.False(TopTenCtrl.DetectIsTopTen(-1));
    }

    [Fact]
    public void CarListBindsEachCarToItsCellAndReloads()
    {
        new GameObject("garage").AddComponent<Garage>();
        BuyCarControl control = new GameObject("cars").AddComponent<BuyCarControl>();
        control.gameObject.AddComponent<RectTransform>();
        control.scroller = control.gameObject.AddComponent<EnhancedScroller>();
        control.scroller.scrollDirection = EnhancedScroller.ScrollDirectionEnum.Horizontal;
        GameObject prefab = StandIn.NewPrefab("carCell");
        BuyCarItemView cell = prefab.AddComponent<BuyCarItemView>();
        prefab.AddComponent<RectTransform>();
        cell.nomalIcon = Child<Image>(prefab, "icon");
        cell.lockIcon = Child<Image>(prefab, "lockIcon");
        cell.giftImage = new GameObject("gift");
        cell.garageLevelLock = new GameObject("levelLock");
        cell.redPoint = new GameObject("red");
        foreach (GameObject go in new[] { cell.giftImage, cell.garageLevelLock, cell.redPoint })
        {
            go.transform.SetParent(prefab.transform);
        }
        cell.levelText = Child<Text>(prefab, "level");
        control.cellViewPrefab = cell;

        // FreshView(true) builds one cell per car in targetList. The sixth cell (index 5) is then
        // checked for its car key, icon sprite name, level letter and the lock shown while the car
        // is locked.
        control.FreshView(true);
        List<GDECarData> cars = control.targetList;
        List<EnhancedScrollerCellView> cells = control.scroller.activeCellViews;
        Assert.Equal(cars.Count, cells.Count);
        BuyCarItemView sixth = control.GetElement(5);
        Assert.Equal("carbody6", sixth._data.Key);
        Assert.Equal("6", sixth.nomalIcon.sprite.name);
        Assert.Equal("B", sixth.levelText.text);
        Assert.True(sixth.garageLevelLock.activeSelf);

        cars[5].isUnlock = true;
        // Refreshing after unlocking cars[5] hides that cell's lock. The count check shows that
        // the refresh leaves no extra cell views behind.
        control.FreshView();
        Assert.False(control.GetElement(5).garageLevelLock.activeSelf);
        Assert.Equal(cars.Count, Object.FindObjectsOfType<BuyCarItemView>().Length);

        int picked = -1;
        // Clicking cell 3 is expected to raise the scroller's DragEndEvent with that cell's index.
        control.scroller.DragEndEvent += i => picked = i;
        control.GetElement(3).OnClick();
        Assert.Equal(3, picked);
    }
}
