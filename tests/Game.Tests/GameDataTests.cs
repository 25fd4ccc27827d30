/*
 * Checks the game data layer against its generated keys and against the runtime objects built on
 * it. One test walks every GDEItemKeys constant by reflection and loads it as a record of its
 * table. The others change coins, stock and mission progress, then read them back through
 * GDEDataExtensions.TryGetCustom to see what was saved. LoadDataList registers a DataList prefab
 * before Main.Sington().GetData() is called, so the mission grouping tests have a data list to
 * load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GameDataTests : StandInTest
{
    static DataList LoadDataList()
    {
        GameObject prefab = StandIn.NewPrefab("DataList");
        prefab.AddComponent<DataList>();
        StandIn.RegisterPrefab("GameDate/DataList", prefab);
        return Main.Sington().GetData();
    }

    [Fact]
    public void EveryKeyLoadsAsARecordOfItsTableWithItsFields()
    {
        GDEDataExtensions.InitGDEDataManager();
        MethodInfo tryGet = typeof(GDEDataExtensions).GetMethods().Single(m => m.Name == "TryGetCustom" && m.GetParameters().Length == 2 && m.GetParameters()[1].IsOut);
        foreach (FieldInfo keyField in typeof(GDEItemKeys).GetFields())
        {
            // Key constants are named as the table followed by '_' and the rest. The text before
            // the first '_' names the schema table that the loaded entry must declare.
            string table = keyField.Name.Substring(0, keyField.Name.IndexOf('_'));
            string key = (string)keyField.GetValue(null);
            Dictionary<string, object> entry;
            Assert.True(GDEDataManager.Get(key, out entry), key);
            Assert.Equal(table, entry[GDEDataManager.SchemaField]);
            Type type = typeof(GDEItemKeys).Assembly.GetType("GameDataEditor.GDE" + table + "Data");
            // Tables without a generated GDE<table>Data class are checked only for their schema.
            if (type == null)
            {
                continue;
            }
            // args[1] receives TryGetCustom's out value when the generic method is invoked.
            object[] args = { key, null };
            Assert.True((bool)tryGet.MakeGenericMethod(type).Invoke(null, args), key);
            Assert.Equal(key, ((IGDEData)args[1]).Key);
            // The non-public static string fields hold field names, and each of them must be
            // present in the raw entry.
            foreach (FieldInfo name in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                Assert.True(entry.ContainsKey((string)name.GetValue(null)), key + "." + name.GetValue(null));
            }
            foreach (PropertyInfo reference in type.GetProperties().Where(p => typeof(IGDEData).IsAssignableFrom(p.PropertyType)))
            {
                Assert.False(string.IsNullOrEmpty(((IGDEData)reference.GetValue(args[1]))?.Key), key + "." + reference.Name);
            }
            // Every public field is read as a sequence, and any IGDEData item in it must carry a
            // key.
            foreach (FieldInfo list in type.GetFields())
            {
                Assert.All(((IEnumerable)list.GetValue(args[1])).Cast<object>(), item => Assert.False(item is IGDEData data && string.IsNullOrEmpty(data.Key), key + "." + list.Name));
            }
        }
    }

    [Fact]
    public void EarnedCoinsOutliveAReload()
    {
        Main.AddCoin(500);
        StandIn.RunFrames(1);
        // Reassigning PersistentDataPath, here to its own value, comes between the saving frame
        // and the read. The read then expects 1000 + 500.
        StandIn.PersistentDataPath = StandIn.PersistentDataPath;

        Assert.Equal(1500, GDEDataExtensions.TryGetCustom<GDEUserDataData>("UserData").money);
    }

    [Fact]
    public void ResetAllReturnsTheDefaultStock()
    {
        GDEUnLockItemData pack = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>("cashPackUnlock1");
        pack.goodCount = 0;
        // ResetAll brings goodCount back to -1, both on this object and in what a fresh lookup
        // returns.
        pack.ResetAll();

        Assert.Equal(-1, pack.goodCount);
        Assert.Equal(-1, GDEDataExtensions.TryGetCustom<GDEUnLockItemData>("cashPackUnlock1").goodCount);
    }

    [Fact]
    public void ReachingATargetUnlocksOnlyThatMissionAndSavesIt()
    {
        AchievementMission score = LoadDataList().missionTypeMissionArrays.First(m => m.EqualMissionType(GDEMissionTypeDataKeys.分数));
        // Reaching the first target's value must unlock that mission alone, store the value and
        // count one new record. The next target stays locked.
        score.SetTempValue(score[0].value, false, true);

        Assert.Equal(1, score.GetNewRecordCount());
        GDEMissionData saved = GDEDataExtensions.TryGetCustom<GDEMissionData>(score[0].Key);
        Assert.True(saved.isUnlock);
        Assert.Equal(score[0].value, saved.currentValue);
        Assert.False(GDEDataExtensions.TryGetCustom<GDEMissionData>(score[1].Key).isUnlock);
    }

    [Fact]
    public void DataListGroupsMissionsByTypeInTargetOrder()
    {
        DataList data = LoadDataList();

        Assert.Equal(data.missionDatas.Count, data.missionTypeMissionArrays.Sum(group => group.Count));
        Assert.Equal(data.dailyMissionDatas.Count, data.dailyMissionArrays.Sum(group => group.Count));
        for (int i = 0; i < data.missionTypes.Count; i++)
        {
            AchievementMission group = data.missionTypeMissionArrays[i];
            Assert.Equal(data.missionTypes[i].Key, group.missionTypeData.Key);
            Assert.All(group.missionList, mission => Assert.Equal(data.missionTypes[i].Key, mission.missionType.Key));
            // Each group follows the missionTypes order and keeps its missions sorted by ascending
            // value. The daily lookup returns the same list instance as the group.
            Assert.Equal(group.missionList.OrderBy(mission => mission.value), group.missionList);
            Assert.Same(data.dailyMissionArrays[i].missionList, data.GetDailyMissionsWithTypes(data.missionTypes[i]));
        }
    }

    [Fact]
    public void ActiveDailyMissionGroupHoldsThePlayersMission()
    {
        LoadDataList();
        GDEDailyMissionData active = Main.Sington().dailyMissions[0];
        DailyMission group = new DailyMission(active.missionType, true);
        // The player's first daily mission is grouped by its type and given its own target value.
        // It must then be in the group, unlocked, and saved as unlocked.
        group.SetTempValue(active.value, true, true);

        Assert.Contains(active, group.missionList);
        Assert.True(active.isUnlock);
        Assert.True(GDEDataExtensions.TryGetCustom<GDEDailyMissionData>(active.Key).isUnlock);
    }
}
