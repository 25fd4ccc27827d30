/*
 * Covers the widget stack and several shared services: pushing, covering, composite and pop-over
 * widgets, the shop's return widget, notifications, time freeze, the info dialog, animation
 * sequences, the result panel and sound settings. Widgets are loaded from prefabs registered under
 * WidgetManager.PrefabFolder plus the widget name, so each test registers the ones it pushes
 * through Prefab. Stack checks read nowStackSize and CheckTopWidget right after Push and Pop, and
 * destruction is checked after running half a second.
 */
using System.Collections.Generic;
using BRAVONIA.UI;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : StandInTest
{
    /// <summary>
    /// Receives notifications and callbacks by method name; both methods only count their calls.
    /// </summary>
    public class Observer : MonoBehaviour
    {
        public int calls;

        public void PurchaseRewardEvent()
        {
            calls++;
        }

        public void GoShop()
        {
            calls++;
        }
    }

    /// <summary>
    /// Registers a prefab carrying widget T at the path WidgetManager uses for id, so a later
    /// Push(id) finds it.
    /// </summary>
    static void Prefab<T>(WidgetName id) where T : Widget
    {
        GameObject prefab = StandIn.NewPrefab(id.ToString());
        prefab.AddComponent<T>();
        StandIn.RegisterPrefab(WidgetManager.PrefabFolder + id, prefab);
    }

    static WidgetManager Manager => WidgetManager.Instance;

    /// <summary>
    /// Uses tweenName both as the object name and as the tween group.
    /// </summary>
    static UITween ScaleTween(string tweenName)
    {
        return ScaleTween<UITween>(tweenName, tweenName);
    }

    /// <summary>
    /// Builds a settings panel with its two toggles wired. The tests then run a frame before
    /// reading the toggles.
    /// </summary>
    static SoundSetting SoundPanel(string name)
    {
        SoundSetting panel = new GameObject(name).AddComponent<SoundSetting>();
        panel.sound = new GameObject("Sound").AddComponent<Toggle>();
        panel.music = new GameObject("Music").AddComponent<Toggle>();
        return panel;
    }

    [Fact]
    public void PushedWidgetIsFetchedAndPoppedWithItsOnHide()
    {
        Prefab<PetBuyW>(WidgetName.PetBuyPanel);
        Manager.Push(WidgetName.PetBuyPanel, isFmWidget: true, isShowMask: true, isHidePrivious: false, useCameraCache: false, isMeanwhileFm: true);
        PetBuyW widget = Manager.GetWidget(WidgetName.PetBuyPanel) as PetBuyW;
        int hidden = 0;
        widget.OnHide.AddListener(() => hidden++);
        Assert.True(Manager.CheckTopWidget(WidgetName.PetBuyPanel));
        Assert.Equal(1, Manager.nowStackSize);

        // Popping with true calls OnHide once and empties the stack at once. The widget object is
        // destroyed within the next 0.5 s.
        Manager.Pop(WidgetName.PetBuyPanel, true);
        Assert.Equal(1, hidden);
        Assert.Equal(0, Manager.nowStackSize);
        StandIn.RunSeconds(0.5f);
        // A destroyed Unity object compares equal to null, which is what this check relies on.
        Assert.True(widget == null);
    }

    [Fact]
    public void CoveredWidgetIsHiddenAndUnclickableUntilTheTopOnePops()
    {
        Prefab<AchievementPanelW>(WidgetName.AchievementPanel);
        Prefab<DailyMissionW>(WidgetName.DailyMissionPanel);
        Widget below = Manager.Push(WidgetName.AchievementPanel);
        // While this widget is on top, the one below is deactivated and its CanvasGroup is made
        // non-interactable. Popping the top widget restores both.
        Manager.Push(WidgetName.DailyMissionPanel, true, false, false, false, true);
        Assert.False(below.gameObject.activeSelf);
        Assert.False(below.GetComponent<CanvasGroup>().interactable);

        Manager.Pop(false);
        Assert.True(below.gameObject.activeSelf);
        Assert.True(below.GetComponent<CanvasGroup>().interactable);
        Assert.True(Manager.CheckTopWidget(WidgetName.AchievementPanel));
    }

    [Fact]
    public void CompositePushOpensTheHostWithTheWidgetInside()
    {
        Prefab<Widget>(WidgetName.DailyBonusPanel);
        Prefab<PetBuyW>(WidgetName.PetBuyPanel);
        // The composite push places the widget inside its host and counts both on the stack.
        // Popping the host clears both within a frame.
        Widget widget = new WidgetPushData(WidgetName.PetBuyPanel) { compositieId = WidgetName.DailyBonusPanel }.Push();
        Widget host = Manager.GetWidget(WidgetName.DailyBonusPanel);
        Assert.Same(host.transform, widget.transform.parent);
        Assert.Equal(2, Manager.nowStackSize);

        Manager.Pop(WidgetName.DailyBonusPanel, false);
        StandIn.RunFrames(1);
        Assert.Equal(0, Manager.nowStackSize);
    }

    [Fact]
    public void PopOverWidgetPushedLaterGoesUnderTheTopOne()
    {
        Prefab<Widget>(WidgetName.LoadingWidget);
        Prefab<Widget>(WidgetName.Cover);
        Manager.Push(WidgetName.LoadingWidget, true, true, false, false, true);
        // SetPopOver marks Cover, so its later push goes under the current top, LoadingWidget,
        // which stays on top until it is popped.
        Manager.SetPopOver(WidgetName.Cover);
        Manager.Push(WidgetName.Cover, true, true, false, false, true);
        Assert.True(Manager.CheckTopWidget(WidgetName.LoadingWidget));

        Manager.Pop(WidgetName.LoadingWidget, true);
        Assert.True(Manager.CheckTopWidget(WidgetName.Cover));
    }

    [Fact]
    public void ClosingTheShopReopensTheWidgetBeforeIt()
    {
        Prefab<ShopW>(WidgetName.ShopPanle);
        Prefab<DailyMissionW>(WidgetName.DailyMissionPanel);
        ShopW shop = (ShopW)Manager.Push(WidgetName.ShopPanle, true, true);
        // When popped, the shop reopens lastWidgetName, which is the only widget left on the stack
        // after 0.5 s.
        shop.lastWidgetName = WidgetName.DailyMissionPanel;
        Manager.Pop(WidgetName.ShopPanle, true);
        StandIn.RunSeconds(0.5f);
        Assert.True(Manager.CheckTopWidget(WidgetName.DailyMissionPanel));
        Assert.Equal(1, Manager.nowStackSize);
    }

    [Fact]
    public void NotificationReachesEveryLiveObserver()
    {
        var first = new GameObject("a").AddComponent<Observer>();
        var second = new GameObject("b").AddComponent<Observer>();
        var gone = new GameObject("c").AddComponent<Observer>();
        foreach (Observer o in new[] { first, second, gone })
        {
            NotificationCenter.DefaultCenter.AddObserver(o, "PurchaseRewardEvent");
        }
        // The observer is destroyed before the post. The post still reaches each live observer
        // once, the sender included.
        Object.DestroyImmediate(gone.gameObject);
        NotificationCenter.DefaultCenter.PostNotification(first, "PurchaseRewardEvent");
        Assert.Equal(1, first.calls);
        Assert.Equal(1, second.calls);
    }

    [Fact]
    public void TimeManagerFreezesAndResumesGameTime()
    {
        // With TimeManager.scale at 0, ten frames leave Time.time at 0. With scale 1, ten frames
        // take it past 0.1 s.
        TimeManager.scale = 0;
        StandIn.RunFrames(10);
        Assert.True(TimeManager.IsTimeFreeze);
        Assert.Equal(0f, Time.time);

        TimeManager.scale = 1;
        StandIn.RunFrames(10);
        Assert.False(TimeManager.IsTimeFreeze);
        Assert.True(Time.time > 0.1f);
    }

    [Fact]
    public void NotEnoughCashDialogOffersTheShopToItsSender()
    {
        var window = new GameObject("info");
        // The window is built inactive so it starts up only at SetActive(true) below, after its
        // fields are set.
        window.SetActive(false);
        var ctrl = window.AddComponent<InfoWindowsCtrl>();
        ctrl.root = new GameObject("root");
        ctrl.infoText = new GameObject("text").AddComponent<Text>();
        ctrl.okButton = new GameObject("ok").AddComponent<Button>();
        ctrl.closeButton = new GameObject("close").AddComponent<Button>();
        window.SetActive(true);
        var sender = new GameObject("buy").AddComponent<Observer>();

        // The NotEnoughCash term shows its English text. The OK button calls the named method
        // GoShop on the sender and hides root.
        InfoWindowsCtrl.AddTermInfo(sender.gameObject, InfoWindowsCtrl.NotEnoughCash, "", false, "GoShop", false);
        Assert.Equal("Not enough cash!", ctrl.infoText.text);
        StandIn.Click(ctrl.okButton.gameObject);
        Assert.Equal(1, sender.calls);
        Assert.False(ctrl.root.activeSelf);
    }

    [Fact]
    public void AnimationSequencePlaysItsStepsInTurnAndCallsBackAtTheEnd()
    {
        UITween first = ScaleTween("Gun"), second = ScaleTween("Saw");
        AnimtionSequence sequence = new GameObject("Refit").AddComponent<AnimtionSequence>();
        foreach (UITween t in new[] { first, second })
        {
            sequence.steps.Add(new AnimSequenceItems { animSequenceItem = new List<AnimSequenceItem> { new AnimSequenceItem { tween = t } } });
        }
        // SetHide hides every step first, so the second step starts from scale zero.
        sequence.SetHide();
        bool done = false;
        sequence.Show(() => done = true);
        // Steps run in turn: at 0.4 s the first is growing and the second is still at zero. By 1.1
        // s both are at full scale, the callback has run and isInProcess is off.
        StandIn.RunSeconds(0.4f);
        Assert.True(first.transform.localScale.x > 0);
        Assert.Equal(Vector3.zero, second.transform.localScale);
        Assert.True(sequence.isInProcess);

        StandIn.RunSeconds(0.7f);
        Assert.Equal(Vector3.one, first.transform.localScale);
        Assert.Equal(Vector3.one, second.transform.localScale);
        Assert.True(done);
        Assert.False(sequence.isInProcess);
    }

    [Fact]
    public void ResultPanelWithoutExtraRewardShowsItsTweensThenFinishesByItself()
    {
        AdditionResultReward panel = new GameObject("Result").AddComponent<AdditionResultReward>();
        panel.tweenList = panel.gameObject.AddComponent<UITweenList>();
        UITween title = ScaleTween("Title");
        panel.tweenList.tweens.Add(title);
        UITween left = ScaleTween("Left");
        panel.leftTweenId = "Left";
        StandIn.RunFrames(1);
        bool finished = false;

        // Show(false) plays the panel's tweens and the group named by leftTweenId, both finished
        // by 0.6 s. The callback then runs on its own between 1.3 and 1.6 s, without any click.
        panel.Show(false, () => finished = true);
        StandIn.RunSeconds(0.6f);
        Assert.Equal(Vector3.one, title.transform.localScale);
        Assert.Equal(Vector3.one, left.transform.localScale);
        StandIn.RunSeconds(0.7f);
        Assert.False(finished);
        StandIn.RunSeconds(0.3f);
        Assert.True(finished);
    }

    [Fact]
    public void SoundTogglesAreSavedAndShownOnEverySettingsPanel()
    {
        SoundSetting settings = SoundPanel("Settings");
        StandIn.RunFrames(1);
        Assert.True(settings.sound.isOn);

        // Clicking the sound toggle and calling OnMusicToggle mutes both, which is saved as 1
        // under MA_sfxMute and MA_musicMute.
        StandIn.Click(settings.sound.gameObject);
        settings.OnMusicToggle();
        Assert.Equal(1, PlayerPrefs.GetInt("MA_sfxMute"));
        Assert.Equal(1, PlayerPrefs.GetInt("MA_musicMute"));

        SoundSetting pause = SoundPanel("Pause");
        StandIn.RunFrames(1);
        // A new panel shows the saved mute state, so both of its toggles are off.
        Assert.False(pause.sound.isOn);
        Assert.False(pause.music.isOn);
    }
}
