/*
 * Checks the purchase, ad and analytics paths through the components that call them. An unpaid
 * press grants nothing, so each purchase test presses once without payment and once inside a
 * StandInStore.PaidForTest scope, and expects rewards only from the second press. Ads fill unless
 * Agent.fill is set to false. Analytics and ad results are read back as lines in StandIn.Log and
 * counted by LogCount.
 */
using System.Linq;
using GameDataEditor;
using IronSource;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class SdkTests : StandInTest
{
    /// <summary>
    /// Builds a fresh button wired to onClick and clicks it through StandIn, so the action runs as
    /// a button listener.
    /// </summary>
    static void Press(UnityAction onClick)
    {
        var button = new GameObject("button").AddComponent<Button>();
        button.onClick.AddListener(onClick);
        StandIn.Click(button.gameObject);
    }

    static int LogCount(string text)
    {
        return StandIn.Log.Count(l => l.Contains(text));
    }

    /// <summary>
    /// Read from the user data on every access, so values taken before and after a press can be
    /// compared.
    /// </summary>
    static int Money
    {
        get { return Main.Sington().GetUserData().money; }
    }

    static bool IsUnlocked(string itemKey)
    {
        return GDEDataExtensions.TryGetCustom<GDEItemData>(itemKey).isUnlock;
    }

    static SpecialOfferScroll NewOfferScroll()
    {
        // hasInit is static, so it is cleared before each new scroll is added to make that scroll
        // initialize again.
        SpecialOfferScroll.hasInit = false;
        var scroll = new GameObject("special offers").AddComponent<SpecialOfferScroll>();
        scroll.specialTimerRoot = new GameObject("timer");
        scroll.showingTimeRemains.Add(new GameObject("time left").AddComponent<Text>());
        return scroll;
    }

    [Fact]
    public void SpecialOfferIsGrantedOnlyWhenTheStoreReportsItPaid()
    {
        var scroll = NewOfferScroll();
        scroll.unlockPanel = new GameObject("unlock").AddComponent<UnlockTypePanel>();
        StandIn.RunFrames(1);
        int money = Money;
        Press(scroll.unlockPanel.UnLockByPurchassItem);
        // An unpaid press changes nothing: money, the ngun22 unlock and the current offer all stay
        // as they were.
        Assert.Equal(money, Money);
        Assert.False(IsUnlocked("ngun22"));
        Assert.Equal("offer1", scroll.currentOffsetData.Key);
        // Only the press inside this scope is paid.
        using (StandInStore.PaidForTest())
        {
            Press(scroll.unlockPanel.UnLockByPurchassItem);
        }
        // Paying for offer1 grants 20000 money and ngun22 but not ngun23, then moves on to offer2
        // and hides the timer.
        Assert.Equal(money + 20000, Money);
        Assert.True(IsUnlocked("ngun22"));
        Assert.False(IsUnlocked("ngun23"));
        Assert.Equal("offer2", scroll.currentOffsetData.Key);
        Assert.False(scroll.specialTimerRoot.activeSelf);
    }

    [Fact]
    public void SpecialOfferCycleShowsAndWaitsOnTheClock()
    {
        var scroll = NewOfferScroll();
        StandIn.RunFrames(1);
        Assert.True(scroll.specialTimerRoot.activeSelf);
        // The offer counts down from 03:00 and shows 01:30 after 90 s. At 181 s the timer is
        // hidden and offer2 is current. 180 s later the timer shows again, still on offer2.
        Assert.Equal("03:00", scroll.showingTimeRemains[0].text);
        StandIn.RunSeconds(90);
        Assert.Equal("01:30", scroll.showingTimeRemains[0].text);
        StandIn.RunSeconds(91);
        Assert.False(scroll.specialTimerRoot.activeSelf);
        Assert.Equal("offer2", scroll.currentOffsetData.Key);
        StandIn.RunSeconds(180);
        Assert.True(scroll.specialTimerRoot.activeSelf);
        Assert.Equal("offer2", scroll.currentOffsetData.Key);
    }

    [Fact]
    public void SoldOutOffersStayHidden()
    {
        var shown = NewOfferScroll();
        StandIn.RunFrames(1);
        foreach (var offer in GDEDataExtensions.GetDataList<GDESpecialOfferData>())
        {
            // Setting the last item's goodCount to 0 makes every offer sold out, for the scroll
            // already shown and for a new one.
            offer.items.Last().goodCount = 0;
        }
        var scroll = NewOfferScroll();
        StandIn.RunSeconds(200);
        Assert.False(shown.specialTimerRoot.activeSelf);
        Assert.False(scroll.specialTimerRoot.activeSelf);
        // The sold-out offers are skipped without any error line in the log.
        Assert.DoesNotContain(StandIn.Log, l => l.StartsWith("[error]"));
    }

    [Fact]
    public void LimitedOfferButtonPaysItsCoinsAndClosesThePanelOnlyWhenPaid()
    {
        var panel = new GameObject("limited offer").AddComponent<SpecialOfferTime>();
        panel.panelRoot = new GameObject("panel");
        var button = new GameObject("buy").AddComponent<SpecialOfferButton>();
        button.key = "specialoffercash1";
        button.AddCoin = 20000;
        button.useOtherReward = true;
        button.OtherReward = new UnityEvent();
        int otherRewards = 0;
        button.OtherReward.AddListener(() => otherRewards++);
        int money = Money;
        Press(button.ClickBuy);
        Assert.Equal(money, Money);
        // The panel stays open after the unpaid press. It closes only after the paid one, which
        // also fires OtherReward exactly once.
        Assert.True(panel.isShowSpecialOffsetPanel);
        using (StandInStore.PaidForTest())
        {
            Press(button.ClickBuy);
        }
        Assert.Equal(money + 20000, Money);
        Assert.Equal(1, otherRewards);
        Assert.False(panel.isShowSpecialOffsetPanel);
    }

    [Fact]
    public void WatchedRewardAdUnlocks()
    {
        int unlocked = 0;
        var panel = new GameObject("unlock").AddComponent<UnlockTypePanel>();
        panel.SetUnlockType(GDEDataExtensions.TryGetCustom<GDEUnLockItemData>("carNosUnlock"), () => unlocked++);
        // With ads filling, pressing the watch-ad action runs the unlock callback once.
        Press(panel.UnLockByWatchAd);
        Assert.Equal(1, unlocked);
    }

    [Fact]
    public void WatchAdButtonShowsItsStateAndRunsTheNoAdPathWithoutFill()
    {
        var button = new GameObject("watch ad").AddComponent<WatchAdButtonWithTwoStates>();
        button.readyState = new GameObject("ready");
        button.notReadyState = new GameObject("not ready");
        int paid = 0, noAd = 0;
        button.onRewardAdCompleted.AddListener(() => paid++);
        button.onNoAd.AddListener(() => noAd++);
        // One frame lets the button pick its state before the first click, which pays because an
        // ad is ready.
        StandIn.RunFrames(1);
        StandIn.Click(button.gameObject);
        Assert.Equal(1, paid);
        // With no fill, the next frame shows notReadyState, and a click calls onNoAd instead of
        // the reward.
        Agent.fill = false;
        try
        {
            StandIn.RunFrames(1);
            Assert.False(button.readyState.activeSelf);
            Assert.True(button.notReadyState.activeSelf);
            StandIn.Click(button.gameObject);
            Assert.Equal(1, paid);
            Assert.Equal(1, noAd);
        }
        finally
        {
            // Agent.fill is static, so it is restored even when an assert fails.
            Agent.fill = true;
        }
    }

    [Fact]
    public void AnalyticsCountsEachKeyOnItsOwn()
    {
        var car = new GameObject("car ad").AddComponent<WatchAdButtonWithTwoStates>();
        car.analyticsKeyWord = "garage car1 ad";
        var gun = new GameObject("gun ad").AddComponent<WatchAdButtonWithTwoStates>();
        gun.analyticsKeyWord = "garage gun1 ad";
        // Each click logs both a tap and a success under the button's own key, with a separate
        // count per key. The two car clicks reach times 2 and the gun click only times 1, and each
        // count line appears once.
        StandIn.Click(car.gameObject);
        StandIn.Click(car.gameObject);
        StandIn.Click(gun.gameObject);
        Assert.Equal(1, LogCount("[analytics] garage car1 ad action=tap times 2"));
        Assert.Equal(1, LogCount("[analytics] garage gun1 ad action=tap times 1"));
        Assert.Equal(1, LogCount("[analytics] garage car1 ad action=success times 2"));
    }

    [Fact]
    public void InterstitialsKeepTheirIntervalUnlessTheCallerKeepsItsOwn()
    {
        // The second call comes within interstitialInterval of the first and shows nothing, so
        // only one interstitial is logged.
        SDKManager.ShowInterstitialAdByCheckAllAdTypes(false);
        SDKManager.ShowInterstitialAdByCheckAllAdTypes(false);
        Assert.Equal(1, LogCount("[ads] interstitial shown"));
        // With true as the third argument, this call shows despite the interval.
        SDKManager.ShowInterstitialAdByCheckAllAdTypes(false, "", true);
        Assert.Equal(2, LogCount("[ads] interstitial shown"));
        // Once the interval plus one second has passed, a plain call shows again, making three.
        StandIn.RunSeconds(SDKManager.Instance().interstitialInterval + 1);
        SDKManager.ShowInterstitialAdByCheckAllAdTypes(false);
        Assert.Equal(3, LogCount("[ads] interstitial shown"));
    }
}
