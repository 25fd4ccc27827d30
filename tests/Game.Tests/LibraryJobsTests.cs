/*
 * Exercises components that run on the library replacements: UITween groups, the tip cycler,
 * language switching, localized texts, the NUnit test driver and the item banner. Several tests
 * set Time.timeScale to 0 first, so a tween or fade that still moves shows the component runs on
 * unscaled time. Each asserted value is read at a fixed point after StandIn.RunSeconds, so it
 * depends on the tween lengths and delays the components use. The localization tests switch
 * LocalizationManager.CurrentLanguage partway through and expect texts that are already bound to
 * update without another call.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs that run on the library replacements: UI tweens, tips, languages, localized texts, the NUnit driver, banners.</summary>
public class LibraryJobsTests : StandInTest
{
    /// <summary>
    /// Used both as a button's _Language and as the expected value of
    /// LocalizationManager.CurrentLanguage.
    /// </summary>
    const string Chinese = "Chinese (Simplified)";

    static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Forwards to the generic ScaleTween with UITween as the component type.
    /// </summary>
    static UITween ScaleTween(string name, string tweenName)
    {
        return ScaleTween<UITween>(name, tweenName);
    }

    [Fact]
    public void UITweenShowAndHideByNamePlayTheWholeGroupOnUnscaledTime()
    {
        UITween a = ScaleTween("PausePanel", "Pause");
        UITween b = Make<Image>("PauseTitle").gameObject.AddComponent<UITween>();
        b.tweenName = "Pause";
        b.tweenType = UITween.UITweenType.uiPosition;
        b.showStartPosition = new Vector3(0, 500, 0);
        b.showTargetPosition = Vector3.zero;
        // A tween in another group, set to scale 2, shows that ShowTween("Pause") leaves other
        // groups alone.
        UITween other = ScaleTween("Other", "ResultPanel");
        other.transform.localScale = new Vector3(2, 2, 2);
        // One frame runs before timeScale goes to 0, so all later progress has to come from
        // unscaled time.
        StandIn.RunFrames(1);
        Time.timeScale = 0;

        UITween.ShowTween("Pause");
        // At 0.25 s the group is mid-show, with a scale between 0.3 and 0.7. By 0.55 s the show
        // has finished at full scale, and the position tween has reached showTargetPosition.
        StandIn.RunSeconds(0.25f);
        Assert.True(UITween.GetIsTweening("Pause"));
        Assert.InRange(a.transform.localScale.x, 0.3f, 0.7f);
        StandIn.RunSeconds(0.3f);
        Assert.False(UITween.GetIsTweening("Pause"));
        Assert.Equal(Vector3.one, a.transform.localScale);
        Assert.Equal(Vector3.zero, ((RectTransform)b.transform).anchoredPosition3D);
        Assert.Equal(new Vector3(2, 2, 2), other.transform.localScale);

        UITween.HideTween("Pause");
        StandIn.RunSeconds(0.6f);
        Assert.Equal(Vector3.zero, a.transform.localScale);

        // A hide while the show still runs: the show stops, so the hide plays on to its end.
        UITween.ShowTween("Pause");
        StandIn.RunSeconds(0.25f);
        UITween.HideTween("Pause");
        StandIn.RunSeconds(0.3f);
        // The hide began at 0.25 s, so at 0.55 s it is still running, and only by 0.85 s has the
        // scale reached zero.
        Assert.True(UITween.GetIsTweening("Pause"));
        StandIn.RunSeconds(0.3f);
        Assert.Equal(Vector3.zero, a.transform.localScale);

        // SetHide on a move of a plain transform stops the move where SetHide puts it.
        UITween c = new GameObject("Marker").AddComponent<UITween>();
        c.tweenType = UITween.UITweenType.uiPosition;
        // The assert below reads localPosition, so this flag makes the move act on the plain
        // Transform.
        c.isTransfromPosition = true;
        c.showTargetPosition = new Vector3(0, 500, 0);
        StandIn.RunFrames(1);
        c.Show();
        StandIn.RunSeconds(0.25f);
        c.SetHide();
        StandIn.RunSeconds(0.5f);
        Assert.Equal(Vector3.zero, c.transform.localPosition);
    }

    [Fact]
    public void UITweenChainsIntoTheNextGroupWhenItsShowEnds()
    {
        UITween first = ScaleTween("Banner", "GameOverPanel");
        first.useTweenOverCall = true;
        first.ShowOverNextIDToPlayer = "GameOverPanel1";
        // The next group starts only after the show ends and the 0.5 s delay passes, around 1.0 s.
        // So at 0.75 s it is still at zero, and by 1.55 s its own show has finished at full scale.
        first.ShowOverNextIDToPlayerDelay = 0.5f;
        UITween next = ScaleTween("Buttons", "GameOverPanel1");
        next.transform.localScale = Vector3.zero;
        StandIn.RunFrames(1);

        UITween.ShowTween("GameOverPanel");
        StandIn.RunSeconds(0.75f);
        Assert.Equal(Vector3.zero, next.transform.localScale);
        StandIn.RunSeconds(0.8f);
        Assert.Equal(Vector3.one, next.transform.localScale);
    }

    [Fact]
    public void ChangeTipsCyclesTheTipsAndFadesEachInWhilePaused()
    {
        // Empty sprites are enough here, since only identity is compared with Assert.Same.
        Sprite[] sprites = { Sprite.Create(null, default, default), Sprite.Create(null, default, default), Sprite.Create(null, default, default) };
        ChangeTips tips = Make<ChangeTips>("Tips");
        tips.tipsImage = tips.gameObject.AddComponent<Image>();
        tips.tipsSprite = sprites;
        Time.timeScale = 0;

        // After the first frame the image already shows sprites[1] at near-zero alpha. It reaches
        // full alpha within 0.6 s, moves to sprites[2] by 2.1 s and wraps to sprites[0] by 4.1 s,
        // all with timeScale at 0.
        StandIn.RunFrames(1);
        Assert.Same(sprites[1], tips.tipsImage.sprite);
        Assert.True(tips.tipsImage.color.a < 0.1f);
        StandIn.RunSeconds(0.6f);
        Assert.Equal(1f, tips.tipsImage.color.a);
        StandIn.RunSeconds(1.5f);
        Assert.Same(sprites[2], tips.tipsImage.sprite);
        StandIn.RunSeconds(2f);
        Assert.Same(sprites[0], tips.tipsImage.sprite);
    }

    [Fact]
    public void LanguageButtonSwitchesTextsAndMovesTheSelectionMarker()
    {
        Text label = Make<Text>("Label");
        label.gameObject.AddComponent<Localize>().Term = "Frontflip";
        SetLanguageUGUIButton english = Make<Button>("English").gameObject.AddComponent<SetLanguageUGUIButton>();
        SetLanguageUGUIButton chinese = Make<Button>("Chinese").gameObject.AddComponent<SetLanguageUGUIButton>();
        english._Language = "English";
        chinese._Language = Chinese;
        foreach (SetLanguageUGUIButton b in new[] { english, chinese })
        {
            b.selectStateItems.Add(new GameObject("Selected"));
            b.unSelectStateItems.Add(new GameObject("Unselected"));
            // Each button applies its own _Language when clicked. The Selected and Unselected
            // objects are the marker the later asserts read.
            b.GetComponent<Button>().onClick.AddListener(b.ApplyLanguage);
        }
        new GameObject("Demo").AddComponent<ToggleLanguage>();
        StandIn.RunFrames(1);
        Assert.Equal("Frontflip", label.text);
        Assert.True(english.selectStateItems[0].activeSelf);

        StandIn.Click(chinese.gameObject);
        StandIn.RunSeconds(1);
        Assert.Equal("前空翻", label.text);
        // The demo toggle moves on to the next language every three seconds.
        StandIn.RunSeconds(3);
        Assert.Equal("Frontflip", label.text);
        StandIn.RunSeconds(3);
        Assert.Equal("前空翻", label.text);
        // Two three-second toggles bring the language back to Chinese. Each button's markers show
        // whether its language is the current one.
        Assert.Equal(Chinese, LocalizationManager.CurrentLanguage);
        Assert.True(chinese.selectStateItems[0].activeSelf);
        Assert.False(chinese.unSelectStateItems[0].activeSelf);
        Assert.False(english.selectStateItems[0].activeSelf);
        Assert.True(english.unSelectStateItems[0].activeSelf);
    }

    [Fact]
    public void LocalizedTextFillsItsParameterInEveryLanguage()
    {
        Text text = Make<Text>("FlipInfo");
        InfoParamsLocalize info = text.gameObject.AddComponent<InfoParamsLocalize>();
        // item is read from the same object. Its LocalizeEvent is routed to OnLocalizeEvent, so a
        // later language change fills in the parameter again.
        info.item = text.GetComponent<Localize>();
        info.item.LocalizeEvent.AddListener(info.OnLocalizeEvent);
        InfoParamsLocalize cache = null;

        // The "(xx)" part of the term is filled with "3", giving "Frontflip x3". The cache starts
        // null and is passed by ref so SetInfo can fill it.
        InfoParamsLocalize.SetInfo(ref cache, text, "Frontflip(xx)", "3");
        Assert.Equal("Frontflip x3", text.text);
        // Changing only the language rewrites the bound text, with no further SetInfo call.
        LocalizationManager.CurrentLanguage = Chinese;
        Assert.Equal("前空翻 x3", text.text);

        Text plain = Make<Text>("Plain");
        InfoParamsLocalize none = null;
        // The language is still Chinese from the step above. So a text with no localize component
        // gets the Chinese translation, with its parameter filled once.
        InfoParamsLocalize.SetInfo(ref none, plain, "Frontflip(xx)", "5");
        Assert.Equal("前空翻 x5", plain.text);
    }

    [Fact]
    public void SetTextLocalizesThroughTheTextsLocalizeOrWritesTheTranslation()
    {
        Text name = Make<Text>("GarageName");
        name.gameObject.AddComponent<Localize>();
        Localize cache = null;
        // SetText finds the Localize on the text and stores it in the ref cache, as the Same check
        // shows.
        Localize.SetText(ref cache, name, "Frontflip");
        Assert.Same(name.GetComponent<Localize>(), cache);
        Assert.Equal("Frontflip", name.text);
        LocalizationManager.CurrentLanguage = Chinese;
        Assert.Equal("前空翻", name.text);

        Text plain = Make<Text>("Plain");
        Localize none = null;
        // A text without a Localize gets the translation in the current language, Chinese, written
        // straight into it.
        Localize.SetText(ref none, plain, "Backfilp");
        Assert.Equal("后空翻", plain.text);
    }

    /// <summary>
    /// A fixture for CSharpTestDriver to run. Adds and Sums(2,3,5) pass, while Fails and
    /// Sums(1,1,3) fail on purpose, which gives the two-passed, two-failed split the driver test
    /// asserts. The setup and teardown log lines mark when the driver runs them.
    /// </summary>
    public class SampleNUnitFixture
    {
        [NUnit.Framework.OneTimeSetUp]
        public void Open()
        {
            Debug.Log("fixture open");
        }

        [NUnit.Framework.OneTimeTearDown]
        public void Close()
        {
            Debug.Log("fixture closed");
        }

        [NUnit.Framework.Test]
        public void Adds()
        {
            NUnit.Framework.Assert.That(1 + 1, NUnit.Framework.Is.EqualTo(2));
        }

        [NUnit.Framework.Test]
        public void Fails()
        {
            NUnit.Framework.Assert.Fail("expected");
        }

        [NUnit.Framework.TestCase(2, 3, 5)]
        [NUnit.Framework.TestCase(1, 1, 3)]
        public void Sums(int a, int b, int sum)
        {
            NUnit.Framework.Assert.That(a + b, NUnit.Framework.Is.EqualTo(sum));
        }
    }

    [Fact]
    public void CSharpTestDriverRunsTheNUnitTestsAndLogsTheResults()
    {
        // A driver left with runTests off logs no [NUnit] line.
        Make<CSharpTestDriver>("Off");
        StandIn.RunFrames(1);
        Assert.DoesNotContain(StandIn.Log, l => l.Contains("[NUnit]"));

        Make<CSharpTestDriver>("Driver").runTests = true;
        StandIn.RunFrames(1);
        string fixture = typeof(SampleNUnitFixture).FullName;
        Assert.Contains(StandIn.Log, l => l.Contains("[NUnit] Passed " + fixture + ".Adds"));
        Assert.Contains(StandIn.Log, l => l.Contains("[NUnit] Failed " + fixture + ".Fails: expected"));
        Assert.Contains(StandIn.Log, l => l.Contains("[NUnit] Passed " + fixture + ".Sums(2,3,5)"));
        // Single checks that a failing case is reported once, not repeated.
        Assert.Single(StandIn.Log, l => l.Contains("[NUnit] Failed " + fixture + ".Sums(1,1,3)"));
        // The Fails line carries only its message, with no "But was" detail appended to it.
        Assert.DoesNotContain(StandIn.Log, l => l.Contains("expected") && l.Contains("But was"));
        Assert.Contains(StandIn.Log, l => l.Contains("4 tests: 2 passed, 2 failed"));
        // Open and close each run exactly once, before and after all of the fixture's result
        // lines.
        Assert.Equal(new[] { "fixture open", "fixture closed" }, StandIn.Log.FindAll(l => l.StartsWith("fixture")));
        Assert.True(StandIn.Log.IndexOf("fixture open") < StandIn.Log.FindIndex(l => l.Contains(fixture)));
        Assert.True(StandIn.Log.IndexOf("fixture closed") > StandIn.Log.FindLastIndex(l => l.Contains(fixture)));
    }

    [Fact]
    public void ItemInfoBarSlidesInThenFadesOutAndIsDisposed()
    {
        ItemInfoBar bar = Make<ItemInfoBar>("Bar");
        bar.icon = Make<Image>("Icon");
        Text caption = Make<Text>("Caption");
        // Graphics in additionGraphics fade along with the icon, as the caption alpha check shows.
        bar.additionGraphics.Add(caption);
        Sprite sprite = Sprite.Create(null, default, default);
        StandIn.RunFrames(1);

        // After 0.6 s the bar has slid to x = -150 with an opaque icon. By 2.2 s the icon and
        // caption have faded to alpha 0 and isDispose is set.
        bar.Show(sprite);
        StandIn.RunSeconds(0.6f);
        Assert.Same(sprite, bar.icon.sprite);
        Assert.Equal(-150f, bar.transform.localPosition.x, 3);
        Assert.Equal(1f, bar.icon.color.a);
        Assert.False(bar.isDispose);
        StandIn.RunSeconds(1.6f);
        Assert.Equal(0f, bar.icon.color.a);
        Assert.Equal(0f, caption.color.a);
        Assert.True(bar.isDispose);
    }
}
