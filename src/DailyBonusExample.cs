using System;
using UnityEngine;

public class DailyBonusExample : MonoBehaviour
{
    public int d;
    public void OnOpen()
    {
        GameObject obj =  (GameObject)Instantiate(Resources.Load("DailyBonusCanvas"));
    }

    /// <summary>
    /// Each call sets the stored day d days further back than the last, since d increments after
    /// use, and clears the claimed flag.
    /// </summary>
    public void OneDayLater()
    {
        DateTime dt;
        dt = DateTime.Now;
        dt = dt.AddDays(-d++);

        PlayerPrefs.SetInt ("DailyBonus_HasGotReward", 0) ;
		PlayerPrefs.SetInt ("DailyBonus_NowDay", dt.DayOfYear) ;
        Debug.Log("OneDayLater");
    }
}
