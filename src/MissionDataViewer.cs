/*
 * Builds one MissionDataViewerItem for each listed mission type. Each item is cloned from a hidden
 * template, placed under root, and filled from the MissionSystem achievement of that type. Init
 * builds once and first destroys any items left in the list. Show stores the current run time in
 * MissionSystem, refills every item and pauses time; Hide resumes it.
 */
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine;

public class MissionDataViewer : MonoBehaviour
{
    public Transform root;
    public MissionDataViewerItem detailItemPrefab;
    public List<GDEMissionTypeDataKeys> targetMissionTypes = new List<GDEMissionTypeDataKeys>();
    public List<MissionDataViewerItem> items = new List<MissionDataViewerItem>();
    public bool inited = false;

    public void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                Destroy(items[i].gameObject);
            }            
        }
        items.Clear();
        detailItemPrefab.gameObject.SetActive(false);
        
        for (int i = 0; i < targetMissionTypes.Count; i++)
        {
            MissionDataViewerItem item = Instantiate<MissionDataViewerItem>(detailItemPrefab, detailItemPrefab.transform.position, detailItemPrefab.transform.rotation);
            item.FillInfo(BRAVONIA.UI.MissionSystem.Sington().GetAchievement(targetMissionTypes[i]));
            // Setting the parent keeps the world transform, so the local scale is reset to the
            // template's scale afterwards.
            item.transform.parent = root;
            item.transform.localScale = detailItemPrefab.transform.localScale;
            item.gameObject.SetActive(true);
            items.Add(item);
        }
    }

    public void Show()
    {
        Init();
        // currentUseTime is divided by 60 before it is stored, so 90 becomes 1.5.
        BRAVONIA.UI.MissionSystem.Sington()[BRAVONIA.UI.MissionSystem.Sington().nowGameTime] = (InGame.single.currentUseTime / 60f);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].FillInfo();
        }
        // A time scale of 0 pauses time while the viewer is open; Hide sets it back to 1.
        TimeManager.scale = 0;
    }

    public void Hide()
    {
        TimeManager.scale = 1;
    }

    [ContextMenu("FillAllTypes")]
    public void FillAllTypes()
    {
        var allStrings = ExtensityMethodLibrary.ExtensityMethod.EnumValues(typeof(GDEMissionTypeDataKeys));
        targetMissionTypes.Clear();
        for (int i = 0; i < allStrings.Count; i++)
        {
            targetMissionTypes.Add(ExtensityMethodLibrary.ExtensityMethod.ParseEumn<GDEMissionTypeDataKeys>(allStrings[i]));
        }
    }
}
