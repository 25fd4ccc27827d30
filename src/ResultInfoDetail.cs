// One line of the results screen (coins, score or distance) and the helpers that fill a list of them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Selects which rows a helper touches; several rows may share one type, and each helper updates
/// all of them.
/// </summary>
public enum ResultInfoDetailType
{
    TotalReward,
    Score,
    Distance
}

[Serializable]
public class ResultInfoDetail
{
    public ResultInfoDetailType type;
    public Image icon;
    public Text valueText;
    public Text labelText;
    public GameObject checkFlag;

    /// <summary>
    /// Zeroes every row's value and hides its check mark. valueText and checkFlag must be assigned
    /// on every row, or this throws.
    /// </summary>
    public static void Init(List<ResultInfoDetail> list)
    {
        foreach (ResultInfoDetail d in list)
        {
            d.valueText.text = "0";
            d.checkFlag.SetActive(false);
        }
    }

    /// <summary>
    /// Shows count x ratio x countMulti, truncated.
    /// </summary>
    public static void ShowInfo(List<ResultInfoDetail> list, ResultInfoDetailType type, float countValue, float ratioValue, int countMulti)
    {
        foreach (ResultInfoDetail d in list.FindAll(x => x.type == type))
        {
            // The cast truncates toward zero: count 12.5, ratio 1.5 and multi 2 give 37.5, which
            // is shown as "37".
            d.valueText.text = ((int)(countValue * ratioValue * countMulti)).ToString();
        }
    }

    public static void ShowInfo(List<ResultInfoDetail> list, ResultInfoDetailType type, string label)
    {
        // A type with no rows in the list leaves everything unchanged.
        foreach (ResultInfoDetail d in list.FindAll(x => x.type == type))
        {
            d.labelText.text = label;
        }
    }

    public static void SetCheckFlag(List<ResultInfoDetail> list, ResultInfoDetailType type, bool flag)
    {
        foreach (ResultInfoDetail d in list.FindAll(x => x.type == type))
        {
            d.checkFlag.SetActive(flag);
        }
    }

    public static void SetIcon(List<ResultInfoDetail> list, ResultInfoDetailType type, string iconPath)
    {
        // Resources.Load gives null for a path with no sprite, and the matching rows then show no
        // sprite.
        SetIcon(list, type, Resources.Load<Sprite>(iconPath));
    }

    public static void SetIcon(List<ResultInfoDetail> list, ResultInfoDetailType type, Sprite iconSprite)
    {
        foreach (ResultInfoDetail d in list.FindAll(x => x.type == type))
        {
            d.icon.sprite = iconSprite;
        }
    }
}
