using System;
using UnityEngine;

public class DailyBonusExample : MonoBehaviour
{
    public int d;
    public void OnOpen()
    {
        GameObject bonusCanvas =  (GameObject)Instantiate(Resources.Load("DailyBonusCanvas"));
    }

    /// <summary>
    /// Makes the next daily-bonus check see the stored day as yesterday, and clears the claimed flag.
    /// </summary>
    public void OneDayLater()
    {
        DateTime dt;
        dt = DateTime.Now;
        dt = dt.AddDays(-1);

        PlayerPrefs.SetInt ("DailyBonus_HasGotReward", 0) ;
		PlayerPrefs.SetInt ("DailyBonus_NowDay", dt.DayOfYear) ;
        Debug.Log("OneDayLater");
    }
}
