/*
 * Copies the player car's tuning values into input fields and writes edited values back onto the
 * car. FillPlayerInfos picks up the game's car, shows or hides the panel by scaling infoRoot, and
 * fills the fields with two-decimal text. EndInput parses every field back onto the car and then
 * calls ApplySpeedPerformance. Values are written back only while WormConfigureWindow.showedFlag
 * is set, which that window's Show and Hide toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarConfigureWindow : MonoBehaviour
{
    public Car playerCar;
    public Transform infoRoot;

    public InputField maxFullSpeedText;
    public InputField luckyText;
    public InputField wheelFrictionText;
    public InputField rotatePowerText;
    public InputField bigBoostTimeText;
    public InputField bigBoostSpeedText;
    public InputField smallBoostTimeText;
    public InputField smallBoostSpeedText;
    public InputField resetTimeText;
    public InputField subSpeedScaleText;
    public InputField gunFireRateText;

    /// <summary>
    /// A car assigned in the inspector is kept, and this Start does not fill the fields for it.
    /// </summary>
    void Start()
    {
        if (playerCar == null) {
            playerCar = InGame.single.car;

            FillPlayerInfos();
        }
    }

    /// <summary>
    /// Scaling infoRoot to zero hides the panel while keeping its objects and field text. A car
    /// this window already holds is not replaced here.
    /// </summary>
    public void FillPlayerInfos()
    {
        if (InGame.single != null && InGame.single.car != null) {
            if (playerCar == null) {
                playerCar = InGame.single.car;
            }
            infoRoot.localScale = Vector3.one;

            FillInfo();
        }
        else {
            infoRoot.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// float.Parse throws on empty or non-numeric text, so parsing stops at the first bad field and
    /// the fields before it have already been written. The gun field is read only when the car has
    /// a gun.
    /// </summary>
    public void EndInput()
    {
        if (playerCar == null || WormConfigureWindow.showedFlag == false) {
            return;
        }
        playerCar.carSpeed = float.Parse(maxFullSpeedText.text);
        playerCar.luck = float.Parse(luckyText.text);
        playerCar.wheelFriction = float.Parse(wheelFrictionText.text);
        playerCar.rotatePower = float.Parse(rotatePowerText.text);
        playerCar.bigBoostTime = float.Parse(bigBoostTimeText.text);
        playerCar.bigBoostSpeed = float.Parse(bigBoostSpeedText.text);
        playerCar.smallBoostTime = float.Parse(smallBoostTimeText.text);
        playerCar.smallBoostSpeed = float.Parse(smallBoostSpeedText.text);
        playerCar.resetTime = float.Parse(resetTimeText.text);
        playerCar.subSpeedScale = float.Parse(subSpeedScaleText.text);
        if (playerCar.gun != null) {
            playerCar.gun.shotTime = float.Parse(gunFireRateText.text);
        }
        // This runs after every field is assigned, so it sees the complete set of new values.
        playerCar.ApplySpeedPerformance();
    }


    /// <summary>
    /// "f2" rounds to two decimals, so 3.14159 shows as "3.14", and EndInput later parses that
    /// rounded text back.
    /// </summary>
    void FillInfo()
    {
        if (playerCar == null) {
            return;
        }

        WormConfigureWindow.FillText(maxFullSpeedText, playerCar.carSpeed.ToString("f2"));
        WormConfigureWindow.FillText(luckyText, playerCar.luck.ToString("f2"));
        WormConfigureWindow.FillText(wheelFrictionText, playerCar.wheelFriction.ToString("f2"));
        WormConfigureWindow.FillText(rotatePowerText, playerCar.rotatePower.ToString("f2"));
        WormConfigureWindow.FillText(bigBoostTimeText, playerCar.bigBoostTime.ToString("f2"));
        WormConfigureWindow.FillText(bigBoostSpeedText, playerCar.bigBoostSpeed.ToString("f2"));
        WormConfigureWindow.FillText(smallBoostTimeText, playerCar.smallBoostTime.ToString("f2"));
        WormConfigureWindow.FillText(smallBoostSpeedText, playerCar.smallBoostSpeed.ToString("f2"));
        WormConfigureWindow.FillText(resetTimeText, playerCar.resetTime.ToString("f2"));
        WormConfigureWindow.FillText(subSpeedScaleText, playerCar.subSpeedScale.ToString("f2"));
        // When there is no gun, the fire-rate field keeps whatever text it last held.
        if (playerCar.gun != null) {
            WormConfigureWindow.FillText(gunFireRateText, playerCar.gun.shotTime.ToString("f2"));
        }
    }

  
}
