using BRAVONIA.UI;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The garage UI's counters: the balance, with the infinite-money top-up and its "+N" beside it, and the lottery
    /// tickets; each is the FinalPosition that reward coins of its kind fly to. Built in the filled garage UI.
    /// </summary>
    static void BuildCounters(Garage garage)
    {
        UnityEngine.Transform root = garage.uiManager.garageRoot.itemRoot.transform;
        moneyShow money = Child<moneyShow>(root, "MoneyShow", false);
        money._moneyType = moneyShow.moneyType.money;
        money.gameObject.AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.Money;
        InfiniteMoneyAutoAddShow infinite = money.gameObject.AddComponent<InfiniteMoneyAutoAddShow>();
        // One step a second, each more than the dearest car.
        infinite.autoAddInterval = 1f;
        infinite.autoAddStepValue = 100000;
        LotterryCoinShow lottery = Child<LotterryCoinShow>(root, "LotteryCoinShow", false);
        lottery.gameObject.AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.LotteryCoin;
        Filler.FillAll(money.gameObject);
        Filler.FillAll(lottery.gameObject);
    }
}
