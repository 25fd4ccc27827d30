using BRAVONIA.UI;
using UnityEngine;

/// <summary>
/// Entry point of the in-game code into the garage: forwards to Garage and to its UI manager.
/// </summary>
public class GaragePort : MonoBehaviour
{
    public static GaragePort single;
    public Garage garage;
    public GarageUIShowHideManage garageUIShowHideManage;

    void Awake()
    {
        single = this;
        InGame.CheckAndFindObjectOfType(ref garage);
        if (garageUIShowHideManage == null)
        {
            garageUIShowHideManage = garage.uiManager;
        }
    }

    public void SetGarageLevel(int garageLevel, int stationNumber = 1)
    {
        garage.SetGarageLevel(garageLevel, stationNumber);
    }

    public Car CreatCar()
    {
        return garage.CreatUserCar();
    }

    public void ShowGarageUI(float time)
    {
        garageUIShowHideManage.ShowGarageUI(time);
    }

    public void HideGarageUI(float time)
    {
        garageUIShowHideManage.HideGarageUI(time);
    }
}
