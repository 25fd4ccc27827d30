/*
 * Editor for WormDistanceConfigure elements. FillInfo copies the current element's seven values
 * into input fields, and EndInput parses them back onto that element.
 */
using UnityEngine;
using UnityEngine.UI;
using Lastbullets.Ingames.Utils;

public class WormDistanceWindow : WormConfigureTempplete<WormDistanceConfigure>
{
    public InputField followDistanceInputField;
    public InputField nearDistanceInputField;
    public InputField dangeDistanceInputField;

    public InputField addSpeedInputField;
    public InputField crazyAddSpeedInputField;
    public InputField zombieDistanceIntervalInputField;
    public InputField spitIntervalInputField;


    /// <summary>
    /// Runs only while the configure window is shown. float.Parse throws on empty or non-numeric
    /// text, and the fields before the failing one have already been written. The index does not
    /// change here, so every write goes to the same element.
    /// </summary>
    public override void EndInput()
    {
        if (element== null || WormConfigureWindow.showedFlag == false) {
            return;
        }
        element.followDistanceValue = float.Parse(followDistanceInputField.text);
        element.nearDistanceValue = float.Parse(nearDistanceInputField.text);
        element.dangeDistance = float.Parse(dangeDistanceInputField.text);

        element.addSpeed = float.Parse(addSpeedInputField.text);
        element.crazyAddSpeed = float.Parse(crazyAddSpeedInputField.text);
        element.zombieDistanceInterval = float.Parse(zombieDistanceIntervalInputField.text);
        element.spitEggInterval = float.Parse(spitIntervalInputField.text);
    }

    public override void FillInfo()
    {
        if (element == null) {
            return;
        }

        // Plain ToString keeps the full float value instead of the two-decimal text used for the
        // car and the live readouts.
        followDistanceInputField.text = element.followDistanceValue.ToString();
        nearDistanceInputField.text = element.nearDistanceValue.ToString();
        dangeDistanceInputField.text = element.dangeDistance.ToString();

        addSpeedInputField.text = element.addSpeed.ToString();
        crazyAddSpeedInputField.text = element.crazyAddSpeed.ToString();
        zombieDistanceIntervalInputField.text = element.zombieDistanceInterval.ToString();
        spitIntervalInputField.text = element.spitEggInterval.ToString();
    }
}
