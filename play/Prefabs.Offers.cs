using System.Collections.Generic;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The contents of the shop, first-purchase, setting and cover widgets, and the daily bonus example's canvas.
/// </summary>
public static partial class Prefabs
{
    static GameObject Widget(WidgetName id)
    {
        return Resources.Load<GameObject>(WidgetManager.PrefabFolder + id);
    }

    static void RegisterOffers()
    {
        var shop = new List<GDEUnLockItemData>();
        var firstPurchase = new List<GDEUnLockItemData>();
        foreach (GDEUnLockItemData item in GDEDataExtensions.GetDataList<GDEUnLockItemData>())
        {
            if (item.outletsPurchaseListOrder > 0)
            {
                shop.Add(item);
            }
            if (item.firstPurchaseListOrder > 0)
            {
                firstPurchase.Add(item);
            }
        }
        shop.Sort((a, b) => a.outletsPurchaseListOrder.CompareTo(b.outletsPurchaseListOrder));
        firstPurchase.Sort((a, b) => a.firstPurchaseListOrder.CompareTo(b.firstPurchaseListOrder));
        Widget(WidgetName.ShopPanle).GetComponent<ShopW>().IngameShow = UnlockItems(Widget(WidgetName.ShopPanle), shop, "Shop");
        UnlockItems(Widget(WidgetName.FirstPurchasePanel), firstPurchase, "FirstPurchase");
        NewSettings(Widget(WidgetName.SettingPanel));
        NewMoreGames(Widget(WidgetName.Cover));
    }

    /// <summary>
    /// The daily bonus example's canvas: the daily bonus panel, built as the garage's daily bonus widget holds it.
    /// </summary>
    static Canvas NewDailyBonusCanvas()
    {
        Canvas canvas = New<Canvas>("DailyBonusCanvas");
        GameObject panel = New<RectTransform>("DailyBonusPanel", canvas.transform).gameObject;
        NewDailyBonus(panel);
        NewDayRow(panel);
        return canvas;
    }

    /// <summary>
    /// One unlock panel per item, in the data's list order: its real-money button buys the item, and a paid
    /// purchase grants it (FirstPurchaseControl.RewardItem, its stock counted down).
    /// </summary>
    static GameObject[] UnlockItems(GameObject panel, List<GDEUnLockItemData> items, string analyticsKey)
    {
        var roots = new List<GameObject>();
        foreach (GDEUnLockItemData item in items)
        {
            UnlockTypePanel unlock = New<UnlockTypePanel>(item.Key, panel.transform);
            unlock.dollarUnlockRoot = Clickable(unlock.gameObject, "Dollar", unlock.UnLockByPurchassItem);
            unlock.dollarPrice = New<Text>("Price", unlock.dollarUnlockRoot.transform);
            New<Text>("Info", unlock.transform).text = item.info;
            Filler.FillAll(unlock.gameObject);
            unlock.SetUnlockType(item);
            unlock.SetUnlockAnalyticsAction(analyticsKey + item.Key);
            UnlockTypePanel target = unlock;
            unlock.successAdditionAction.AddListener(() => FirstPurchaseControl.RewardItem(null, target.unLockItem, analyticsKey, true));
            roots.Add(unlock.gameObject);
        }
        return roots.ToArray();
    }

    /// <summary>
    /// The setting panel: the sound setting with its music and sound toggles, and a button per language of the terms.
    /// </summary>
    static void NewSettings(GameObject panel)
    {
        SoundSetting sound = New<SoundSetting>("SoundSetting", panel.transform);
        sound.music = New<Toggle>("Music", sound.transform);
        sound.sound = New<Toggle>("Sound", sound.transform);
        sound.music.gameObject.AddComponent<Image>();
        sound.sound.gameObject.AddComponent<Image>();
        foreach (string language in I2.Loc.LocalizationManager.GetAllLanguages())
        {
            I2.Loc.SetLanguageUGUIButton button = New<I2.Loc.SetLanguageUGUIButton>(language, panel.transform);
            button._Language = language;
            button.lables.Add(New<Text>("Label", button.transform));
            button.selectStateItems.Add(New("Selected", button.transform));
            button.unSelectStateItems.Add(New("Unselected", button.transform));
            button.gameObject.AddComponent<Image>();
            I2.Loc.SetLanguageUGUIButton target = button;
            button.gameObject.AddComponent<Button>().onClick.AddListener(() => target.ApplyLanguage());
            button.SetItemNameAndShowText();
        }
    }

    /// <summary>
    /// The cover's more-games button (shaking now and then while a promotion is loaded) and its changing tips.
    /// </summary>
    static void NewMoreGames(GameObject cover)
    {
        MoreGameAnimation more = New<MoreGameAnimation>("MoreGame", cover.transform);
        New<PromotSystem.MoreGameButton>("MoreGameButton", more.transform);
        more.yoAnimation = New<UiAnimation>("YoAnimation", more.transform);
        more.yoAnimation.autoPlay = false;
        more.yoAnimation.spriteDatas = more.yoAnimation.gameObject.AddComponent<SpriteAnimationData>();
        for (int i = 1; i <= 4; i++)
        {
            more.yoAnimation.spriteDatas.spriteList.Add(Resources.Load<Sprite>("yojoShake" + i));
        }
        more.yoAnimation.spriteDatas.CaculateAnimationInfo();
        more.timeDuration = 5f;
        New<Image>("Tips", cover.transform).gameObject.AddComponent<ChangeTips>();
    }
}
