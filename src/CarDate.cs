using UnityEngine;

/// <summary>
/// Links a car prefab entry to its GDE car by resouceName.
/// </summary>
public class CarDate : MonoBehaviour {

    public string resouceName = "";
    [SerializeField]
    GameDataEditor.GDECarData _carData = null;

    public GameDataEditor.GDECarData CarData
    {
        get
        {
            InitItemData();
            return _carData;
        }
    }

    void InitItemData()
    {
        if (Main.IsNullOrEmpty(_carData))
        {
            Main.TryGetCustom(resouceName, out _carData);
        }
        // Like GunDate, reading the data hides this object.
        gameObject.SetActive(false);
    }

    public void Start()
    {
        InitItemData();
    }
}
