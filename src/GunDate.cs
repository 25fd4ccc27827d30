/*
 * Component for one weapon item. Reading GunData looks up the GDEItemData record by resouceName if
 * the cached one is empty, and the isUnlock and info properties read and write through that
 * record. Every such read, and Start, deactivates the GameObject.
 */
using UnityEngine;

public class GunDate : MonoBehaviour {

    public string resouceName = "";
    public Sprite choseImage;
    public Sprite noChoseImage;
    [SerializeField]
    GameDataEditor.GDEItemData _gunData = null;

    public bool isUnlock
    {
        get
        {
            return GunData.isUnlock;
        }
        set
        {
            GunData.isUnlock = value;
        }
    }

    public string info
    {
        get
        {
            return GunData.info;
        }
        set
        {
            GunData.info = value;
        }
    }
    public GameDataEditor.GDEItemData GunData
    {
        get
        {
            InitItemData();
            return _gunData;
        }
    }
    void InitItemData()
    {
        if (Main.IsNullOrEmpty(_gunData))
        {
            Main.TryGetCustom(resouceName, out _gunData);
        }
        gameObject.SetActive(false);
    }

    public void Start()
    {
        InitItemData();
    }

    /// <summary>
    /// The path is the item's type name, a slash, then resouceName.
    /// </summary>
    public Object GetResouce()
    {
        return Resources.Load(GunData.type.ToString() + "/" + resouceName);
    }

    public void SetIsUnLock()
    {
        isUnlock = true;
    }

    public bool GetIsUnLock()
    {
        return isUnlock;
    }

    /// <summary>
    /// Editor menu action that copies the GameObject's name into resouceName, which the record
    /// lookup uses.
    /// </summary>
    [ContextMenu("SetSourceName")]
    public void SetSourceName()
    {
        resouceName = gameObject.name;
    }
}
