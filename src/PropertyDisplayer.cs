/*
 * Displays a numeric property as text and up to three ProcessBars for the current, target and max
 * values, each bar filled with value / fullValue. Each text is headerStr + formatted value +
 * trailStr, and trailStr can embed the formatted fullValue. The two-value Fill can swap which bar
 * shows which value and can tint targetValueGraphics to show an increase or decrease. The static
 * overloads apply one call to many displayers and log null entries by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class PropertyDisplayer : MonoBehaviour
{
    [SerializeField]  string _trailStr;
    public string trailStr 
    { 
        get {
            // A "{0}" placeholder is replaced by fullValue in valueStringForamt: "/{0}" with
            // fullValue 100 and format "D1" gives "/100".
            if (_trailStr.Contains("{0}")) {
                return string.Format(_trailStr, ValueToStringWithFormatCheck(fullValue, valueStringForamt));
            }
            else {
                return _trailStr;
            }
        }
        set { 
            _trailStr = value; 
        }
    }
    public float fullValue = 1;
    [Header("Max State")]
    public float maxValue;
    public Text maxInfoText;
    public ProcessBar max;
    [Header("Target State")]
    public float targetValue;
    public Text targetInfoText;
    public ProcessBar target;
    [Header("Current State")]
    public float currentValue;
    public Text currentInfoText;
    public ProcessBar current;

    public string headerStr = "";
    public string valueStringForamt="D1";


    [Header("Property State Color")]
    public bool autoChageStateColor;
    public Color increaseStateColor = Color.green;
    public Color decreaseStateColor = Color.red;

    public List<Graphic> targetValueGraphics = new List<Graphic>();

    public void SetTargetColor(Color color)
    {
        for (int i = 0; i < targetValueGraphics.Count; i++) {
            targetValueGraphics[i].color = color;
        }
    }


    /// <summary>
    /// Fills only the current text and bar and leaves the target and max as they were. With
    /// fullValue 200, a value of 50 fills the bar to 0.25.
    /// </summary>
    public void Fill(float currentValue)
    {
        this.currentValue = currentValue;
        FillInfoValue(currentInfoText, currentValue);
        Fill(current, currentValue / fullValue);
    }

    public void Fill(float currentValue, float targetValue)
    {
        this.targetValue = targetValue;

        // When autoChageStateColor is on and the target is not above the current value, the bars
        // swap: the current bar shows the target fraction and the target bar shows the current
        // one. The current bar therefore always holds the smaller fraction, while each text keeps
        // its own value. Example: current 50, target 30, fullValue 100 gives a current bar of 0.3,
        // a target bar of 0.5, and decreaseStateColor.
        if (targetValue > currentValue || autoChageStateColor == false) {
            Fill(currentValue);
            FillInfoValue(targetInfoText, targetValue);
            Fill(target, targetValue / fullValue);
        }
        else {
            this.currentValue = currentValue;
            FillInfoValue(currentInfoText, currentValue);
            FillInfoValue(targetInfoText, targetValue);
            Fill(current, targetValue / fullValue);
            Fill(target, currentValue / fullValue);
        }

        if (autoChageStateColor) {
            // Equal values count as an increase.
            SetTargetColor(targetValue >= currentValue ? increaseStateColor : decreaseStateColor);
        }
    }

    /// <summary>
    /// Max is written after the two-value fill, which leaves the max bar and text alone.
    /// </summary>
    public void Fill(float currentValue, float targetValue, float maxValue)
    {
        this.maxValue = maxValue;
        Fill(currentValue, targetValue);
        Fill(max,maxValue / fullValue);
        FillInfoValue(maxInfoText, maxValue);
    }

    public void FillInfoValue(Text text, float value)
    {
        if (text != null) {
            // Example: header "HP ", value 42.7, format "D1" and trailStr "/100" give "HP 42/100".
            text.text= headerStr + ValueToStringWithFormatCheck(value, valueStringForamt) + trailStr;
        }
    }

    public static string ValueToStringWithFormatCheck(float value, string valueFormat)
    {
        string valueString ="";
        if (string.IsNullOrEmpty(valueFormat) == false) {
            // Integer specifiers such as "D" are invalid for float.ToString, so the value is cast
            // first. The cast truncates toward zero, so 9.9 prints as 9 and -1.5 as -1.
            if (RequireIntFormat(valueFormat)) {
                valueString = ((int)value).ToString(valueFormat);
            }
            else {
                valueString = value.ToString(valueFormat);
            }
        }
        else {
            valueString = value.ToString();
        }
        return valueString;
    }

    /// <summary>
    /// Matches a D or d anywhere in the format string.
    /// </summary>
    public static bool RequireIntFormat(string valueFormat)
    {
        return valueFormat.Contains("D") || valueFormat.Contains("d");
    }

    void Fill(ProcessBar bar, float value)
    {
        if (bar != null) {
            bar.Fill(value);
        }
    }

    public static void SetFullValue(List<PropertyDisplayer> displayer, float fullValue)
    {
        if (displayer == null || displayer.Count == 0) {
            return;
        }
        SetFullValue(displayer.ToArray(), fullValue);
    }

    /// <summary>
    /// Sets fullValue on each element without refilling it, so the shown bars change on the next
    /// Fill.
    /// </summary>
    public static void SetFullValue(PropertyDisplayer[] displayer, float fullValue)
    {
        if (displayer == null || displayer.Length == 0) {
            return;
        }
        for (int i = 0; i < displayer.Length; i++) {
            displayer[i].fullValue = fullValue;
        }
    }

    public static void Fill(List<PropertyDisplayer> displayer, float currentValue)
    {
        if (displayer == null || displayer.Count == 0) {
            return;
        }
        Fill(displayer.ToArray(), currentValue);
    }

    /// <summary>
    /// Null entries are logged with their index and Time.time, and the remaining entries are still
    /// filled.
    /// </summary>
    public static void Fill(PropertyDisplayer[] displayer, float currentValue)
    {
        if (displayer == null || displayer.Length == 0) {
            return;
        }
        for (int i = 0; i < displayer.Length; i++) {
            if (displayer[i] != null) {
                displayer[i].Fill(currentValue);
            } else {
                Debug.LogError("Null Element Index " + i + " --> Time " + Time.time);
            }
        }
    }


    public static void Fill(List<PropertyDisplayer> displayer, float currentValue, float targetValue)
    {
        if (displayer == null || displayer.Count == 0) {
            return;
        }
        Fill(displayer.ToArray(), currentValue, targetValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue, float targetValue)
    {
        if (displayer == null || displayer.Length == 0) {
            return;
        }
        for (int i = 0; i < displayer.Length; i++) {
            if (displayer[i] != null)
            {
                displayer[i].Fill(currentValue, targetValue);
            }
            else
            {
                Debug.LogError("Null Element Index " + i + " --> Time " + Time.time);
            }
        }
    }

    public static void Fill(List<PropertyDisplayer> displayer, float currentValue, float targetValue, float maxValue)
    {
        if (displayer == null || displayer.Count == 0) {
            return;
        }
        Fill(displayer.ToArray(), currentValue, targetValue, maxValue);
    }

    public static void Fill(PropertyDisplayer[] displayer, float currentValue, float targetValue, float maxValue)
    {
        if (displayer == null || displayer.Length == 0) {
            return;
        }
        for (int i = 0; i < displayer.Length; i++) {
            if (displayer[i] != null) {
                displayer[i].Fill(currentValue, targetValue, maxValue);
            }
            else {
                Debug.LogError("Null Element Index " + i + " --> Time " + Time.time);
            }
        }
    }
}
