// Widget system: the names of the widgets; each names its prefab (see WidgetManager).
namespace milaTor.Widget
{
    public enum WidgetName
    {
        None,
        NullWidget,
        Cover,
        LoadingWidget,
        SettingPanel,
        ShopPanle,
        FirstPurchasePanel,
        DailyBonusPanel,
        DailyMissionPanel,
        AchievementPanel,
        RankPanel,
        PetBuyPanel,
        SpinPrizeWheelPanel,
        SaveMePanel,
    }
}
