/*
 * Configuration window for the boss worm and player car. On Start it binds the speed and distance
 * editors to the worm's lists and opens the first tab, or disables itself when there is no worm.
 * Each frame it refreshes the live readouts and calls the car editor's FillPlayerInfos whenever
 * that editor's car differs from the game's car. Show sets the static showedFlag, which every
 * editor's EndInput requires, and pauses TimeManager.scale. Hide clears both and asks the worm to
 * refresh its distance-state data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WormConfigureWindow : MonoBehaviour
{
    public Worm boss;
    public WormSpeedWindow speedConfigureWindow;
    public WormDistanceWindow distanceConfigureWindow;
    public CarConfigureWindow carConfigureWindow;
    public Transform infoRoot;
    public List<Button> tabButtons = new List<Button>();
    public List<Transform> tabPannels = new List<Transform>();

    public InputField playerFullSpeedText;
    public InputField playerSpeedText;
    public InputField bossLimitSpeedText;
    public InputField bossSpeedText;
    public InputField distanceOffsetText;
    public InputField gameTimeText;
    public InputField distanceText;
    public InputField speedIndexText;
    public InputField stationIndexText;
    /// <summary>
    /// Being static lets the editors check this flag without a reference to the window.
    /// </summary>
    public static bool showedFlag;

    void Start()
    {
        if (boss == null) {
            boss = InGame.single.worm;
        }
        if (boss != null) {
            speedConfigureWindow.ShowConfigure(boss.speedPerformanceList, 0);
            distanceConfigureWindow.ShowConfigure(boss.stationDistanceStateValue, 0);
            ChangeTab(0);
        }
        else {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        FillPlayerInfos();
    }

    public void FillPlayerInfos()
    {
        // This call repeats every frame for as long as the two cars differ.
        if (InGame.single != null && carConfigureWindow.playerCar != InGame.single.car) {
            carConfigureWindow.FillPlayerInfos();
        }
        // The readouts show only when a car is present, the game state is neither InGarage nor
        // GameOver, and TimeManager.scale is above 0.05. Show sets the scale to 0, so the readouts
        // hide while editing.
        if (InGame.single != null && InGame.single.car != null && InGame.single.gamestate != InGame.GameState.InGarage && InGame.single.gamestate != InGame.GameState.GameOver && TimeManager.scale > 0.05f) {
            infoRoot.localScale = Vector3.one;

            FillText(gameTimeText, InGame.single.currentUseTime.ToString("f2"));
            FillText(distanceText,InGame.single.distance.ToString("f2"));
            FillText(playerFullSpeedText, InGame.single.car.carSpeed.ToString("f2"));
            FillText(playerSpeedText, InGame.single.car.realSpeed.ToString("f2"));
            FillText(bossLimitSpeedText, (boss.speedLimitValue + boss.speedLimitCurrentAdjustValue).ToString("f2"));
            FillText(bossSpeedText, boss.moveSpeedVector.ToString("f2"));
            FillText(distanceOffsetText, boss.distanceOffset.ToString("f2"));
            FillText(speedIndexText, boss.speedPerformanceIndex.ToString("f2"));
            FillText(stationIndexText, boss.stationIndex.ToString("f2"));
        }
        else {
            infoRoot.localScale = Vector3.zero;
        }
    }

    public static void FillText(InputField target, string value)
    {
        if (target != null) {
            target.text = value;
        }
    }


    public void CarSmallBoost(int value)
    {
        InGame.single.CarSmallBoost(value);
    }
    
    public void AddCarBoost(int value)
    {
        InGame.single.AddCarBoost(value);
    }

    public void TestSaveMe()
    {
        InGame.single.SaveMe();
    }

    public void TestRestart()
    {
        InGame.single.OnGarage();
    }

    public void Show()
    {
        showedFlag = true;
        UITween.ShowTween("WormConfigureWindow");
        TimeManager.scale = 0;
    }

    public void Hide()
    {
        showedFlag = false;
        UITween.HideTween("WormConfigureWindow");
        TimeManager.scale = 1;

        boss.FreshDistanceStateInfos();
    }

    public void ChangeTab(Button tabButton)
    {
        // IndexOf returns -1 for an unknown button, and ChangeTab(int) clamps that to 0.
        ChangeTab(tabButtons.IndexOf(tabButton));
    }

    public void ChangeTab(int index)
    {
        // The chosen button is made non-interactable to mark it. Its panel moves to the last
        // sibling so it draws above the other panels, which are not hidden here.
        index = Mathf.Clamp(index, 0, tabButtons.Count - 1);

        for (int i = 0; i < tabButtons.Count; i++) {
            tabButtons[i].interactable = index != i;
        }
        for (int i = 0; i < tabPannels.Count; i++) {
            if (i == index) {
                tabPannels[i].SetAsLastSibling();
            }
        }
    }
}
