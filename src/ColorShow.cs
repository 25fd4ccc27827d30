using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Show the color <br/>
/// 展示颜色 <br/>
/// </summary>
[ExecuteInEditMode]
public class ColorShow : MonoBehaviour {
	/// <summary>
	/// Refreshed every frame, also in edit mode, from the Text colour when one is set.
	/// </summary>
	public ColorValue currentMax = new ColorValue();
	public List<ColorValue> colorList = new List<ColorValue>();
	public Text targetText;
	public Color32 targetColor;

	/// <summary>
	/// 方便起见，此处仅支持Text组件，默认选择本物体上的Text组件
	/// </summary>
	void Reset() {
		targetText = GetComponent<Text>();
	}

	void Start () {

	}

	/// <summary>
	/// 这是一个颜色展示器，它将时刻展示组件所在物体的颜色
	/// </summary>
	void Update () {
		if (targetText != null) {
			targetColor = targetText.color;
		}
		currentMax.SetColor(targetColor);
	}

	/// <summary>
	/// 将当前颜色值追加到Text中，并记录到颜色列表
	/// </summary>
	public void AddColorValueStringToText() {

		// Adds a newline only when text exists so the first value has no leading blank line. Needs
		// targetText set.
		if (targetText.text != null) {

			if (!string.IsNullOrEmpty(targetText.text)) {
				targetText.text += "\n";
			}
			targetText.text += currentMax.value;

		}

		AddColorToList();


	}

	/// <summary>
	/// 将当前颜色加入颜色列表
	/// </summary>
	public void AddColorToList() {

		colorList.Add(new ColorValue(currentMax.color));
	}

	/// <summary>
	/// 清空text
	/// </summary>
	public void ClearText() {
		if (targetText.text != null) {
			targetText.text = "";
		}
	}

}
