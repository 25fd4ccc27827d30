/*
 * Counter that animates either money or lottery coins, depending on _moneyType. A static registry
 * of instances lets ToggleMoneyWarning switch the warning tween on every counter of one type.
 */
using System.Collections.Generic;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public class moneyShow : NumberShowWithAnim
{

    public override int targetValue
    {
        get
        {
            if (_moneyType == moneyType.money)
            {
                return Main.Sington().GetUserData().money;
            }
            else if (_moneyType == moneyType.LotterryCoinShow)
            {
                return Main.Sington().GetUserData().lotteryCoin;
            }

            // Any other type falls back to the base target of 0.
            return base.targetValue;
        }
    }


    static List<moneyShow> moneyShows = new List<moneyShow>();

    public enum moneyType
    {
        money,
        LotterryCoinShow
    }

    public moneyType _moneyType;

    protected override void Start()
    {
        base.Start();
        // Instances register on Start and are never removed here; destroyed ones are pruned later
        // in ToggleMoneyWarning.
        if (!moneyShows.Contains(this))
        {
            moneyShows.Add(this);
        }
    }

    public UITween warningTween;
    public void ToggleTween(bool flag)
    {
        if (warningTween == null)
        {
            return;
        }
        milaTor.Widget.UITween.ToggleToState(flag, false, !flag, warningTween);
    }


    public static void ToggleMoneyWarning(moneyType _moneyType, bool flag)
    {
        for (int i = 0; i < moneyShows.Count; i++)
        {
            // Destroyed Unity objects compare equal to null; stepping i back after RemoveAt keeps
            // the next entry from being skipped.
            if (moneyShows[i] == null)
            {
                moneyShows.RemoveAt(i);
                i--;
                continue;
            }
            if (moneyShows[i]._moneyType == _moneyType)
            {
                moneyShows[i].ToggleTween(flag);
            }
        }
    }
}
