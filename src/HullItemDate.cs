/*
 * Component for one car hull. Reading HullData looks up the GDEItemData record by resouceName if
 * the cached one is empty and deactivates the GameObject each time. The record's info text and
 * unlock flag are exposed through it.
 */
using UnityEngine;
using System;

public class HullItemDate : MonoBehaviour{
    public string resouceName = "";
    public Sprite choseImage;
    public Sprite noChoseImage;
    [SerializeField]
    GameDataEditor.GDEItemData _hullData = null;
    public string info
    {
        get
        {
            return HullData.info;
        }
    }

    public GameDataEditor.GDEItemData HullData
    {
        get
        {
            InitItemData();
            return _hullData;
        }
    }
    public void Start()
    {
        InitItemData();
    }

    void InitItemData()
    {
        if (Main.IsNullOrEmpty(_hullData))
        {
            Main.TryGetCustom(resouceName, out _hullData);
        }
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Loads from the CarHull folder in Resources.
    /// </summary>
    public UnityEngine.Object GetResouce()
    {
        return Resources.Load("CarHull/" + resouceName);
    }

    public void SetIsUnLock()
    {
        InitItemData();
        HullData.isUnlock = true;
    }
    public bool GetIsUnLock()
    {
        InitItemData();
        return HullData.isUnlock;
    }

    /// <summary>
    /// Finds the car by name through Main's DataList and checks that this hull's name is in the
    /// car's hull list. An unknown car name returns null, and reading CarData from it throws.
    /// </summary>
    public bool isCanUse(string carResouceName)
    {

        CarDate useCarDate = Main.Sington().GetData().GetCarDateByName(carResouceName);
        return useCarDate.CarData.hullList.GetElementIndex(resouceName) != -1;
    }
}
