using BRAVONIA.UI;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The garage UI's counters: the balance, with the infinite-money top-up and its "+N" beside it, and the lottery
    /// tickets; each is the FinalPosition that reward coins of its kind fly to, and the target of the flying reward
    /// icons of its kind. Built in the filled garage UI.
    /// </summary>
    static void BuildCounters(Garage garage)
    {
        var flying = (FlyingMoneyManage)Filler.shared[typeof(FlyingMoneyManage)];
        UnityEngine.Transform root = garage.uiManager.garageRoot.itemRoot.transform;
        moneyShow money = Child<moneyShow>(root, "MoneyShow", false);
        money._moneyType = moneyShow.moneyType.money;
        // At the top of the screen, where the coins fly up to.
        money.transform.localPosition = new UnityEngine.Vector3(-500f, 320f, 0f);
        money.gameObject.AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.Money;
        flying.paths.Add(new FlyingMoneyManage.FlyPath { type = FlyPathType.Coin, target = money.transform });
        InfiniteMoneyAutoAddShow infinite = money.gameObject.AddComponent<InfiniteMoneyAutoAddShow>();
        // One step a second, each more than the dearest car.
        infinite.autoAddInterval = 1f;
        infinite.autoAddStepValue = 100000;
        LotterryCoinShow lottery = Child<LotterryCoinShow>(root, "LotteryCoinShow", false);
        lottery.transform.localPosition = new UnityEngine.Vector3(-250f, 320f, 0f);
        lottery.gameObject.AddComponent<FinalPosition>().positionType = FinalPosition.PositionType.LotteryCoin;
        flying.paths.Add(new FlyingMoneyManage.FlyPath { type = FlyPathType.LotteryUse, target = lottery.transform });
        Filler.FillAll(money.gameObject);
        Filler.FillAll(lottery.gameObject);
    }
}
