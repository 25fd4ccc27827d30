/*
 * Keeps progress values for achievement and daily missions, each found by its mission type key.
 * The indexer reads a value from the achievement entry and writes it to that entry and, when one
 * exists, to the daily entry of the same type. SaveData adds each per-run value into its running
 * total through the indexer and then saves every entry, while ReInitSingleGameCaculateData resets
 * the non-accumulative entries for a new run. Init fills both lists; Start and Sington both call
 * it, and the hasInit flag turns repeat calls into no-ops. The Simulate methods write a value that
 * reaches past the first locked stage of one mission.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;
using static InGame;
using ExtensityMethodLibrary;
namespace BRAVONIA.UI 
{
	public class MissionSystem:MonoBehaviour
	{
		/// <summary>
		/// Filled by Init from Main.Sington().dailyMissions; it is always cleared and rebuilt
		/// there, so entries set in the Inspector do not survive Init.
		/// </summary>
		[SerializeField] List<DailyMission> dailyMissionList = new List<DailyMission>();
		/// <summary>
		/// Filled by Init from Main data only while empty, so entries already serialized here are
		/// kept as they are.
		/// </summary>
		[SerializeField] List<AchievementMission> achievementMissionList = new List<AchievementMission>();

		/// <summary>
		/// Each now* key pairs with a total* key; SaveData adds the now* value into the total*
		/// value, and GetSpecialKillScore and GetFlipScore read only now* keys.
		/// </summary>
		public readonly GDEMissionTypeDataKeys dailyMissionFinishCount = GDEMissionTypeDataKeys.每日任务完成数;
		public readonly GDEMissionTypeDataKeys nowScore = GDEMissionTypeDataKeys.单场分数;
		public readonly GDEMissionTypeDataKeys totalScores = GDEMissionTypeDataKeys.分数;
		public readonly GDEMissionTypeDataKeys nowDistance = GDEMissionTypeDataKeys.单场距离;
		public readonly GDEMissionTypeDataKeys totalDistance = GDEMissionTypeDataKeys.距离;
		public readonly GDEMissionTypeDataKeys nowGameTime = GDEMissionTypeDataKeys.单场游戏时间;
		public readonly GDEMissionTypeDataKeys totalGametime = GDEMissionTypeDataKeys.游戏时间;
		public readonly GDEMissionTypeDataKeys nowKill = GDEMissionTypeDataKeys.单场杀僵尸;
		public readonly GDEMissionTypeDataKeys totalKill = GDEMissionTypeDataKeys.杀僵尸;
		public readonly GDEMissionTypeDataKeys nowHeadShot = GDEMissionTypeDataKeys.单场爆头;
		public readonly GDEMissionTypeDataKeys totalHeadShot = GDEMissionTypeDataKeys.爆头;
		public readonly GDEMissionTypeDataKeys nowDecapotation = GDEMissionTypeDataKeys.单场断头;
		public readonly GDEMissionTypeDataKeys totaldecapotation = GDEMissionTypeDataKeys.断头;
		public readonly GDEMissionTypeDataKeys nowFrontFlip = GDEMissionTypeDataKeys.单场前空翻;
		public readonly GDEMissionTypeDataKeys totalFrontFlip = GDEMissionTypeDataKeys.前空翻;
		public readonly GDEMissionTypeDataKeys nowBackFilp = GDEMissionTypeDataKeys.单场后空翻;
		public readonly GDEMissionTypeDataKeys totalBackFilp = GDEMissionTypeDataKeys.后空翻;
		public readonly GDEMissionTypeDataKeys nowDoubleKill = GDEMissionTypeDataKeys.单场双杀;
		public readonly GDEMissionTypeDataKeys totalDoubleKill = GDEMissionTypeDataKeys.双杀;
		public readonly GDEMissionTypeDataKeys nowTripKill = GDEMissionTypeDataKeys.单场三杀;
		public readonly GDEMissionTypeDataKeys totalTripKill = GDEMissionTypeDataKeys.三杀;
		public readonly GDEMissionTypeDataKeys nowLeapZombieCount = GDEMissionTypeDataKeys.单场飞跃僵尸;
		public readonly GDEMissionTypeDataKeys totalLeapZombieCount = GDEMissionTypeDataKeys.飞跃僵尸;
		public readonly GDEMissionTypeDataKeys nowCrashKill = GDEMissionTypeDataKeys.单场碾压僵尸;
		public readonly GDEMissionTypeDataKeys totalCrashKill = GDEMissionTypeDataKeys.碾压僵尸;
		public readonly GDEMissionTypeDataKeys nowDoubleFlip = GDEMissionTypeDataKeys.单场双翻次数;
		public readonly GDEMissionTypeDataKeys totalDoubleFlip = GDEMissionTypeDataKeys.双翻次数;
		public readonly GDEMissionTypeDataKeys nowTripFlip = GDEMissionTypeDataKeys.单场三翻次数;
		public readonly GDEMissionTypeDataKeys totalTripFlip = GDEMissionTypeDataKeys.三翻次数;
		public readonly GDEMissionTypeDataKeys nowShotKill = GDEMissionTypeDataKeys.单场枪杀;
	    public readonly GDEMissionTypeDataKeys totalShotKill = GDEMissionTypeDataKeys.枪杀;
		public readonly GDEMissionTypeDataKeys nowInAirShotKill = GDEMissionTypeDataKeys.单场空中枪杀;
		public readonly GDEMissionTypeDataKeys totalInAirShotKill = GDEMissionTypeDataKeys.空中枪杀;
		public readonly GDEMissionTypeDataKeys nowHangTime = GDEMissionTypeDataKeys.单场滞空时间;
		public readonly GDEMissionTypeDataKeys totalHangTime = GDEMissionTypeDataKeys.滞空时间;
		public readonly GDEMissionTypeDataKeys nowGainCoinCount = GDEMissionTypeDataKeys.单场获得金币;
		public readonly GDEMissionTypeDataKeys totalGainCoinCount = GDEMissionTypeDataKeys.获得金币;
		public readonly GDEMissionTypeDataKeys nowGainLotteryCoinCount = GDEMissionTypeDataKeys.单场获得旋转代币数;
		public readonly GDEMissionTypeDataKeys totalGainLotteryCoinCount = GDEMissionTypeDataKeys.获得旋转代币数;
		public readonly GDEMissionTypeDataKeys nowCarExplosionCount = GDEMissionTypeDataKeys.单场车辆爆炸;
		public readonly GDEMissionTypeDataKeys totalCarExplosionCount = GDEMissionTypeDataKeys.车辆爆炸;
        /// <summary>
        /// SaveData does not add anything to this key.
        /// </summary>
        public readonly GDEMissionTypeDataKeys totalPlayCount = GDEMissionTypeDataKeys.累计局数;
        public readonly GDEMissionTypeDataKeys firstStationTime;

        /// <summary>
        /// Does nothing when no daily entry has this mission type.
        /// </summary>
        public void SimulateDailyFinish (GDEMissionTypeDataKeys missionType)
		{
			SimulateFinish <DailyMission, GDEDailyMissionData> (missionType, dailyMissionList);
		}

		public void SimulateAchievementFinish (GDEMissionTypeDataKeys missionType)
		{
			SimulateFinish <AchievementMission, GDEMissionData> (missionType, achievementMissionList);
		}

		/// <summary>
		/// Finds the entry for typeKey and passes it to the single-entry overload; a result of -1
		/// from GetMissionIndex means no match, and nothing is written.
		/// </summary>
		void SimulateFinish<T1,T2> (GDEMissionTypeDataKeys typeKey, List <T1> list) where T1 : Data<T2> where T2 : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
		{
			var missionListIndex = GetMissionIndex<T1, T2> (typeKey, list);
			if (missionListIndex != -1) 
			{
				var missionList = list [missionListIndex];
				SimulateFinish <T1, T2> (missionList);
			}
		}

		/// <summary>
		/// Finds the first stage whose isUnlock is false and writes a value just past it. Example:
		/// with stage values 10, 20, 30 where only stage 0 is unlocked, prevIndex=1 and
		/// afterIndex=2, so the value is a random point between 21 and 30. If the last stage is the
		/// first locked one, the value is 31. If every stage is unlocked, prevIndex stays -1 and
		/// nothing is written.
		/// </summary>
		void SimulateFinish<T1,T2>(T1 missionList) where T1 : Data<T2> where T2 : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
		{
			int prevIndex = -1;
			int afterIndex = -1;
            for (int i = 0; i < missionList.Count; i++)
            {
                if (missionList.missionList[i].isUnlock == false)
                {
                    prevIndex = i;
                    // On the last stage there is no next stage to aim at, so afterIndex equals
                    // prevIndex and the else branch below adds 1 instead.
                    if (i != missionList.Count - 1)
                    {
                        afterIndex = i + 1;
                        break;
                    }
                    else
                    {
                        afterIndex = prevIndex;
                        break;
                    }
                }
            }
            if (prevIndex != -1) {
                float value = -1f;
                if (afterIndex > prevIndex)
                {
                    // Random.Range(0f, 1f) gives t in [0,1], so the result lies between one above
                    // the locked stage's value and the next stage's value.
                    value = Mathf.Lerp(missionList[prevIndex].value + 1f, missionList[afterIndex].value, UnityEngine.Random.Range(0f, 1f));
                }else
                {
                    value = missionList[prevIndex].value + 1f;
                }
				missionList.SetTempValue (value, !missionList.missionTypeData.isAccumulative, true);
			}
		}

		/// <summary>
		/// missionType is only an output: it receives the type of the mission picked at random, and
		/// it is left unchanged when no list entry has stages.
		/// </summary>
		public void RandomSimulateDailyFinish (ref GDEMissionTypeDataKeys missionType)
		{
			RandomSimulateFinish<DailyMission, GDEDailyMissionData> (ref missionType, dailyMissionList);
		}

		public void RandomSimulateAchievementFinish (ref GDEMissionTypeDataKeys missionType)
		{
			RandomSimulateFinish <AchievementMission, GDEMissionData> (ref missionType, achievementMissionList);
		}

		void RandomSimulateFinish <T1, T2> (ref GDEMissionTypeDataKeys typeKey, List <T1> list) where T1 : Data<T2> where T2 : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
		{
			// Only entries with at least one stage can be picked, because SimulateFinish reads
			// stages by index.
			List<int> searchValidIndexs = new List<int> ();
			for (int i = 0; i < list.Count; i++) 
			{
                if (list[i].Count > 0) {
                    searchValidIndexs.Add(i);
                }
			}
            if (searchValidIndexs.Count == 0) {
                return;
            }

            // Random.Range with int arguments excludes the maximum, so with n candidates it draws
            // 0 to n*100-1, and the modulo maps this onto 0 to n-1 evenly. Example: with n=3 the
            // draw is 0..299, and mod 3 gives 0, 1 or 2 each 100 times.
            int randomListIndex = searchValidIndexs [UnityEngine.Random.Range (0, searchValidIndexs.Count * 100) % searchValidIndexs.Count];
            T1 missionList = list[randomListIndex];
            SimulateFinish <T1, T2> (missionList);
			// The chosen type goes back to the caller only after the value has been written.
			typeKey = missionList.missionType;
		}

        /// <summary>
        /// Reads and writes by mission type. A type with no achievement entry logs an error; the
        /// getter then returns 0 and the setter writes nothing. Since the getter reads only
        /// achievement entries, a compound write such as this[x] += y reads the achievement value
        /// and then writes the sum to the achievement entry and to any matching daily entry.
        /// </summary>
        public float this[GDEMissionTypeDataKeys typeKey]
        {
            get
            {
                int index = GetMissionIndex(typeKey, achievementMissionList);
                if (index == -1)
                {
                    Debug.LogError("Error Mission Data Type:" + typeKey);
                    return 0f;
                }
                return achievementMissionList[index].GetTempValue();
            }
            set
            {
                int index = GetMissionIndex(typeKey, achievementMissionList);
                if (index == -1)
                {
                    Debug.LogError("Error Mission Data Type:" + typeKey);
                    return;
                }
                // Achievement entries get false as the third argument and daily entries get true;
                // both get !isAccumulative as the second.
                achievementMissionList[index].SetTempValue(value, !achievementMissionList[index].missionTypeData.isAccumulative, false);
                int dailyIndex = GetMissionIndex(typeKey, dailyMissionList);
                if (dailyIndex != -1)
                {
                    dailyMissionList[dailyIndex].SetTempValue(value, !dailyMissionList[dailyIndex].missionTypeData.isAccumulative, true);
                }
            }
        }

        /// <summary>
        /// Returns null, after logging an error, when no achievement entry has this type.
        /// </summary>
        public AchievementMission GetAchievement(GDEMissionTypeDataKeys typeKey)
        {
            int index = GetMissionIndex(typeKey, achievementMissionList);
            if (index == -1)
            {
                Debug.LogError("Error Mission Data Type:" + typeKey);
                return null;
            }
            return achievementMissionList[index];
        }

        /// <summary>
        /// Weighted sum of this run's special-kill counters. The cast to int cuts off the fraction,
        /// so 3 headshots at a ratio of 1.5 give 4.5, which becomes 4.
        /// </summary>
        public int GetSpecialKillScore(AdditionReward scoreRatio)
        {
            return (int)(
            this[nowHeadShot] * scoreRatio.headShotKillRatio +
            this[nowDoubleKill] * scoreRatio.doubleKillRatio +
            this[nowTripKill] * scoreRatio.tripKillRatio +
            this[nowDecapotation] * scoreRatio.decapotationKillRatio +
            this[nowShotKill] * scoreRatio.shotKillRatio +
            this[nowInAirShotKill] * scoreRatio.inAirShotKillRatio);
        }

        /// <summary>
        /// Front and back flips share singleFlipRatio; the cast to int cuts off any fraction of the
        /// weighted sum.
        /// </summary>
        public int GetFlipScore(AdditionReward scoreRatio)
        {
            return (int)(
            this[nowFrontFlip] * scoreRatio.singleFlipRatio +
            this[nowBackFilp] * scoreRatio.singleFlipRatio +
             this[nowDoubleFlip] * scoreRatio.doubleFlipRatio +
             this[nowTripFlip] * scoreRatio.tripFlipRatio
            );
        }

        int GetMissionIndex(GDEMissionTypeDataKeys typeKey, List <AchievementMission> list)
        {
            return GetMissionIndex<AchievementMission, GDEMissionData> (typeKey, list);
        }

		int GetMissionIndex(GDEMissionTypeDataKeys typeKey, List <DailyMission> list)
		{
			return GetMissionIndex<DailyMission, GDEDailyMissionData> (typeKey, list);
		}

        /// <summary>
        /// The direct slot at (int)typeKey is kept only if its type matches, and otherwise index
        /// becomes -1. The loop then scans from the start and stops at the first match, so the
        /// result is the first entry with a matching type, or -1 when none matches.
        /// </summary>
        int GetMissionIndex<T1,T2>(GDEMissionTypeDataKeys typeKey, List<T1> list) where T1 : Data<T2> where T2 : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
        {
            int index = (int)typeKey;
            if (index < 0 || index >= list.Count || !list[index].EqualMissionType(typeKey))
            {
                index = -1;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].EqualMissionType(typeKey))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Compares entries by their missionType Key. Returns -1 when missionType.IsNullOrEmpty()
        /// is true, when the list is null or empty, or when no key matches; if several match, the
        /// first one wins.
        /// </summary>
        public static int GetMissionIndex<T1>(List<T1> list, GDEMissionTypeData missionType) where T1 : IGDEData, IGDEPropertyMissionType
        {
            int index = -1;
            if (missionType.IsNullOrEmpty() || list == null || list.Count == 0)
            {
                return index;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].missionType.Key == missionType.Key)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        #region DailyFinish
        /// <summary>
        /// If Sington already built and set up this component, the hasInit flag turns this call
        /// into a no-op.
        /// </summary>
        void Start()
        {
            Init();
        }
	    
        #region 单机
        private static MissionSystem missionSystemSington;
        bool hasInit = false;
        /// <summary>
        /// Lazily builds the shared instance on a new GameObject named "MissionSystem" and calls
        /// Init right away, so callers get filled lists before Start runs. Unity's == null overload
        /// also counts a destroyed object as null, so a destroyed instance is rebuilt.
        /// </summary>
        public static MissionSystem Sington()
        {
            if (missionSystemSington == null)
            {
                missionSystemSington = new GameObject().AddComponent<MissionSystem>();
                missionSystemSington.name = "MissionSystem";
                missionSystemSington.Init();
                return missionSystemSington;
            }
            else
            {
                return missionSystemSington;
            }
        }

        /// <summary>
        /// True when at least one entry of either kind reports a new record, through
        /// DetectMissionComplete.
        /// </summary>
        public bool DetectAchievementComplete()
        {
            return DetectAchievementCompleteCount() > 0;
        }

        public bool DetectDailyMissionComplete()
        {
            return DetectDailyMissionCompleteCount() > 0;
        }

        public int DetectAchievementCompleteCount()
        {
            return DetectMissionComplete<AchievementMission, GDEMissionData>(achievementMissionList);
        }

		public int DetectDailyMissionCompleteCount()
		{
			return DetectMissionComplete < DailyMission,GDEDailyMissionData> (dailyMissionList);
		}

		/// <summary>
		/// Adds up GetNewRecordCount over every entry; an empty list gives 0.
		/// </summary>
		public int DetectMissionComplete <T1, T2> (List <T1> list) where T1 : Data<T2> where T2 : IGDEData, IGDEPropertyIsReward, IGDEPropertyIsUnlock, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyMark, IGDEPropertyCurrentValue
		{
			var completeCount = 0;
			for (int i = 0; i < list.Count; i++) { 
				completeCount += list [i].GetNewRecordCount ();
			}
			return completeCount;
		}

        [ContextMenu("SaveData")]
        public void SaveData()
        {
            // The totals must be updated before the SaveValue loops below, so that the saved
            // values include this run. Each line goes through the indexer, so matching daily
            // entries get the new total as well.
            this[totalScores] += this[nowScore];
            this[totalDistance] += this[nowDistance];
            this[totalGametime] += this[nowGameTime];
            this[totalKill] += this[nowKill];
            this[totalHeadShot] += this[nowHeadShot];
            this[totaldecapotation] += this[nowDecapotation];
            this[totalFrontFlip] += this[nowFrontFlip];
            this[totalBackFilp] += this[nowBackFilp];
            this[totalDoubleKill] += this[nowDoubleKill];
            this[totalTripKill] += this[nowTripKill];
            this[totalLeapZombieCount] += this[nowLeapZombieCount];
            this[totalCrashKill] += this[nowCrashKill];
            this[totalDoubleFlip] += this[nowDoubleFlip];
            this[totalTripFlip] += this[nowTripFlip];
            this[totalShotKill] += this[nowShotKill];
            this[totalInAirShotKill] += this[nowInAirShotKill];
            this[totalHangTime] += this[nowHangTime];
            this[totalGainCoinCount] += this[nowGainCoinCount];
            this[totalGainLotteryCoinCount] += this[nowGainLotteryCoinCount];
            this[totalCarExplosionCount] += this[nowCarExplosionCount];
            // Saves every entry of both lists, not just the ones changed above.
            for (int i = 0; i < achievementMissionList.Count; i++) {
                achievementMissionList[i].SaveValue(false);
            }
            for (int i = 0; i < dailyMissionList.Count; i++) {
                dailyMissionList[i].SaveValue(false);
            }
        }

        /// <summary>
        /// The hasInit guard makes calls from Start and Sington safe in either order, and only the
        /// first one has any effect.
        /// </summary>
        public void Init()
        {
            if (hasInit)
            {
                return;
            }
            hasInit = true;
            // A filled serialized list counts as already loaded and is not merged with Main data.
            if (achievementMissionList.Count == 0)
            {
                achievementMissionList.AddRange(Main.Sington().GetData().missionTypeMissionArrays);
            }
            // Clearing first stops daily entries from piling up when Init runs on a component that
            // already has serialized daily entries.
            dailyMissionList.Clear();
            var dailyMissions = Main.Sington().dailyMissions;
            for (int i = 0; i < dailyMissions.Count; i++)
            {
                dailyMissionList.Add(new DailyMission(dailyMissions[i].missionType, true));
            }
        }

        /// <summary>
        /// Resets only non-accumulative entries, such as the per-run counters, with
        /// SetInitValue(true); accumulative entries keep their running totals.
        /// </summary>
        public void ReInitSingleGameCaculateData()
        {
            for (int i = 0; i < achievementMissionList.Count; i++)
            {
                if (!achievementMissionList[i].missionTypeData.isAccumulative)
                {
                    achievementMissionList[i].SetInitValue(true);
                }
            }
            for (int i = 0; i < dailyMissionList.Count; i++)
            {
                if (!dailyMissionList[i].missionTypeData.isAccumulative)
                {
                    dailyMissionList[i].SetInitValue(true);
                }
            }
        }
        #endregion
        #region Daily
        /// <summary>
        /// Does not check for duplicates; if the same type is added twice, index lookups return
        /// only the first entry.
        /// </summary>
        public void AddDailyMissionList(GDEDailyMissionData target)
        {
            dailyMissionList.Add(new DailyMission(target.missionType, true));
        }

        /// <summary>
        /// Turns the data's missionType into a type key through
        /// Data&lt;GDEDailyMissionData&gt;.GetMissionType, then removes only the first daily entry
        /// of that type, if one exists.
        /// </summary>
        public void RemoveDailyMission(GDEDailyMissionData target)
        {
            int index = GetMissionIndex(Data<GDEDailyMissionData>.GetMissionType(target.missionType), dailyMissionList);
            if (index != -1)
            {
                dailyMissionList.RemoveAt(index);
            }
        }
        #endregion

        #region Dev
        [ContextMenu("PrintMissionTypeExcelFieldCheckString")]
        public void PrintMissionTypeExcelFieldCheckString()
        {
            // Writes every GDEMissionTypeDataKeys value with a comma after each, trailing comma
            // included, so values A and B print as "A,B,".
            var list = typeof(GDEMissionTypeDataKeys).EnumValues();
            string print = "";
            for (int i = 0; i < list.Count; i++)
            {
                print += list[i] + ",";
            }
            Debug.Log(print);
        }

        /// <summary>
        /// Returns the type name; unless fullPath is true, it keeps only the part after the last
        /// dot, so BRAVONIA.UI.MissionSystem becomes MissionSystem.
        /// </summary>
        static string GetTypeName<T1>(bool fullPath = false)
        {
            string key = typeof(T1).ToString();
            if (!fullPath && key.LastIndexOf(".") != -1)
            {
                key = key.Substring(key.LastIndexOf(".") + 1);
            }
            return key;
        }
        #endregion
        #endregion
    }
}
