/*
 * Pairs a Color32 with text made by cutting the "RGBA(" prefix and the closing bracket from its
 * ToString, for example "255, 255, 255, 255" for white.
 */
using UnityEngine;

[System.Serializable]
public class ColorValue
{

	public Color32 color = Color.white;
	public string value = "";

	public ColorValue()
    {
		SetColor(Color.white);
	}
	public ColorValue(Color32 targetColor)
    {
		SetColor(targetColor);
	}

	public void SetColor(Color32 targetColor)
    {
		color = targetColor;
		value = color.ToString().Substring(5);
		value = value.Substring(0, value.Length - 1);
	}
}
