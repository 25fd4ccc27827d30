/*
 * While the user's infinite-money mode is on and money is below InfiniteMoneyValue, pays
 * autoAddStepValue through Main.EarnMoney after an initial delay and then every autoAddInterval
 * unscaled seconds. Each payment writes the step amount into stepValueText and plays the tween
 * list. Both countdowns reset on enable and while money is at or above the cap.
 */
using milaTor.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InfiniteMoneyAutoAddShow : MonoBehaviour
{
    GDEUserDataData userData
    {
        get
        {
            return Main.Sington().GetUserData();
        }
    }

    public float autoAddInterval;
    public float autoAddIntervalLeft;

    public float firstStepDelay = 5;
    public float firstStepDelayLeft = 5;

    public int autoAddStepValue;

    public Text stepValueText;
    public string stepValueFormat = "+{0}";
    
    public UITweenList  addTweenList;

    private void OnEnable()
    {
        firstStepDelayLeft = firstStepDelay;
        autoAddIntervalLeft = autoAddInterval;
        if (addTweenList != null)
        {
            addTweenList.SetTweenInitHide();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        CheckAutoAddMoney();
    }

    public void CheckAutoAddMoney()
    {
        if (!userData.isInfiniteMoney)
        {
            return;
        }


        if (userData.money < userData.InfiniteMoneyValue)
        {

            // The initial delay runs first; the frame that subtracts returns, so payment waits for
            // a later frame.
            if (firstStepDelayLeft > 0)
            {
                firstStepDelayLeft -= Time.unscaledDeltaTime;
                return;
            }

            if (autoAddIntervalLeft > 0)
            {
                autoAddIntervalLeft -= Time.unscaledDeltaTime;
                return;
            }

            AddMoneyByStep();
        }
        else
        {
            firstStepDelayLeft = firstStepDelay;
            // With the interval at -1, once money falls below the cap again the first step pays as
            // soon as the initial delay ends; for example with a 5 s delay and 2 s interval, it
            // pays after 5 s rather than 7 s.
            autoAddIntervalLeft = -1;
        }
    }
    [ContextMenu("AddMoneyByStep")]
    public void AddMoneyByStep()
    {
        if (stepValueText != null)
        {
            stepValueText.text = string.Format(stepValueFormat, autoAddStepValue);
            
        }
        // Restarting the interval here spaces each later payment by autoAddInterval.
        autoAddIntervalLeft = autoAddInterval;
        Main.EarnMoney(autoAddStepValue, true, false);
        if (addTweenList != null)
        {
            addTweenList.ShowTweens();
        }
    }
}
