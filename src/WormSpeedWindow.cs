/*
 * Editor for WormSpeedConfigure elements, copying five values between the current element and
 * input fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Lastbullets.Ingames.Utils;

public class WormSpeedWindow : WormConfigureTempplete<WormSpeedConfigure>
{
    public InputField timeStartInputField;
    public InputField distanceStartInputField;
    public InputField speedPercentInputField;
    public InputField speedMinLimitPercentInputField;
    public InputField freeEmergencyCountInputField;

    /// <summary>
    /// Skipped when there is no element or the configure window is hidden.
    /// </summary>
    public override void EndInput()
    {
        if (element== null || WormConfigureWindow.showedFlag == false) {
            return;
        }
        element.timeStart = float.Parse(timeStartInputField.text);
        element.distanceStart = float.Parse(distanceStartInputField.text);
        element.speedMaxPercent = float.Parse(speedPercentInputField.text);
        element.speedMinPercent = float.Parse(speedMinLimitPercentInputField.text);
        // freeEmergencyCount is parsed with int.Parse, so text with a decimal point such as "2.5"
        // throws.
        element.freeEmergencyCount = int.Parse(freeEmergencyCountInputField.text);
    }

    public override void FillInfo()
    {
        if (element == null) {
            return;
        }

        timeStartInputField.text = element.timeStart.ToString();
        distanceStartInputField.text = element.distanceStart.ToString();
        speedPercentInputField.text = element.speedMaxPercent.ToString();
        speedMinLimitPercentInputField.text = element.speedMinPercent.ToString();
        freeEmergencyCountInputField.text = element.freeEmergencyCount.ToString();
    }
}
