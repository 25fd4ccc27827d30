/*
 * Holds the player's persistent state: currency balances, current selections, money flags and
 * values, next-run bonuses and the daily-mission list. LoadFromDict sets _key, copies the
 * game-data dictionary into the fields, then lets LoadFromSavedData overlay anything saved under
 * "<key>_<field>". After that every scalar setter writes straight to GDEDataManager when its value
 * changes. The mission list has no setter, so edits to it stay in memory until Set_dailyMission
 * saves the whole list. Resets clear saved entries and read values back from the game-data
 * dictionary, and the list reset also resets each mission.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record of the player: balances, current car, scene and pet, daily missions and
	/// one-run bonuses, saved under "UserData_&lt;field&gt;".
	/// </summary>
	[Serializable]
	public class GDEUserDataData : IGDEData, IGDEPropertyMoney, IGDEPropertyGold
	{

		[SerializeField]
		private int _money;

		[SerializeField]
		private int _gold;

		[SerializeField]
		private string _nowcar;

		[SerializeField]
		private string _nowScene;

		[SerializeField]
		private string _nowPet;

		[SerializeField]
		private bool _lowDailyMissionPriority;

		[SerializeField]
		private bool _isInfiniteMoney;

		[SerializeField]
		private bool _isInfiniteAllowDecrease;

		[SerializeField]
		private int _InfiniteMoneyValue;

		[SerializeField]
		private int _initGarageLevel;

		[SerializeField]
		private int _lotteryCoin;

		[SerializeField]
		private float _nextFreeNosPercent;

		[SerializeField]
		private string _nextFreePet;

		[SerializeField]
		private int _nextMultiCoin;

		/// <summary>
		/// Holds GDEDailyMissionData records, each with its own ResetAll, which Reset_dailyMission
		/// calls on every entry.
		/// </summary>
		public List<GDEDailyMissionData> dailyMission;

		/// <summary>
		/// These are the shared field names. With _key "UserData", money is saved as
		/// "UserData_money" and looked up as "money" in the game-data dictionary.
		/// </summary>
		private static string moneyKey = "money";

		private static string goldKey = "gold";

		private static string nowcarKey = "nowcar";

		private static string nowSceneKey = "nowScene";

		private static string nowPetKey = "nowPet";

		private static string lowDailyMissionPriorityKey = "lowDailyMissionPriority";

		private static string isInfiniteMoneyKey = "isInfiniteMoney";

		private static string isInfiniteAllowDecreaseKey = "isInfiniteAllowDecrease";

		/// <summary>
		/// Key strings are part of the saved data: changing one, such as this capitalised name,
		/// means values saved under the old key are no longer read.
		/// </summary>
		private static string InfiniteMoneyValueKey = "InfiniteMoneyValue";

		private static string initGarageLevelKey = "initGarageLevel";

		private static string lotteryCoinKey = "lotteryCoin";

		private static string nextFreeNosPercentKey = "nextFreeNosPercent";

		private static string nextFreePetKey = "nextFreePet";

		private static string nextMultiCoinKey = "nextMultiCoin";

		private static string dailyMissionKey = "dailyMission";

		public GDEUserDataData()
		{
			this._key = string.Empty;
		}

		public GDEUserDataData(string key)
		{
			this._key = key;
		}

		public int money
		{
			get
			{
				return this._money;
			}
			set
			{
				// Nothing here clamps the value, so a negative or any other int is passed to
				// GDEDataManager as given; only an unchanged value skips the write.
				if (this._money != value)
				{
					this._money = value;
					GDEDataManager.SetInt(this._key + "_" + moneyKey, this._money);
				}
			}
		}

		public int gold
		{
			get
			{
				return this._gold;
			}
			set
			{
				// The same rule applies here: with gold at 50, assigning 50 writes nothing, while
				// assigning 40 writes 40 under "<key>_gold".
				if (this._gold != value)
				{
					this._gold = value;
					GDEDataManager.SetInt(this._key + "_" + goldKey, this._gold);
				}
			}
		}

		public string nowcar
		{
			get
			{
				return this._nowcar;
			}
			set
			{
				if (this._nowcar != value)
				{
					this._nowcar = value;
					GDEDataManager.SetString(this._key + "_" + nowcarKey, this._nowcar);
				}
			}
		}

		public string nowScene
		{
			get
			{
				return this._nowScene;
			}
			set
			{
				if (this._nowScene != value)
				{
					this._nowScene = value;
					GDEDataManager.SetString(this._key + "_" + nowSceneKey, this._nowScene);
				}
			}
		}

		public string nowPet
		{
			get
			{
				return this._nowPet;
			}
			set
			{
				if (this._nowPet != value)
				{
					this._nowPet = value;
					GDEDataManager.SetString(this._key + "_" + nowPetKey, this._nowPet);
				}
			}
		}

		public bool lowDailyMissionPriority
		{
			get
			{
				return this._lowDailyMissionPriority;
			}
			set
			{
				if (this._lowDailyMissionPriority != value)
				{
					this._lowDailyMissionPriority = value;
					GDEDataManager.SetBool(this._key + "_" + lowDailyMissionPriorityKey, this._lowDailyMissionPriority);
				}
			}
		}

		public bool isInfiniteMoney
		{
			get
			{
				return this._isInfiniteMoney;
			}
			set
			{
				if (this._isInfiniteMoney != value)
				{
					this._isInfiniteMoney = value;
					GDEDataManager.SetBool(this._key + "_" + isInfiniteMoneyKey, this._isInfiniteMoney);
				}
			}
		}

		public bool isInfiniteAllowDecrease
		{
			get
			{
				return this._isInfiniteAllowDecrease;
			}
			set
			{
				if (this._isInfiniteAllowDecrease != value)
				{
					this._isInfiniteAllowDecrease = value;
					GDEDataManager.SetBool(this._key + "_" + isInfiniteAllowDecreaseKey, this._isInfiniteAllowDecrease);
				}
			}
		}

		public int InfiniteMoneyValue
		{
			get
			{
				return this._InfiniteMoneyValue;
			}
			set
			{
				if (this._InfiniteMoneyValue != value)
				{
					this._InfiniteMoneyValue = value;
					GDEDataManager.SetInt(this._key + "_" + InfiniteMoneyValueKey, this._InfiniteMoneyValue);
				}
			}
		}

		public int initGarageLevel
		{
			get
			{
				return this._initGarageLevel;
			}
			set
			{
				if (this._initGarageLevel != value)
				{
					this._initGarageLevel = value;
					GDEDataManager.SetInt(this._key + "_" + initGarageLevelKey, this._initGarageLevel);
				}
			}
		}

		public int lotteryCoin
		{
			get
			{
				return this._lotteryCoin;
			}
			set
			{
				if (this._lotteryCoin != value)
				{
					this._lotteryCoin = value;
					GDEDataManager.SetInt(this._key + "_" + lotteryCoinKey, this._lotteryCoin);
				}
			}
		}

		public float nextFreeNosPercent
		{
			get
			{
				return this._nextFreeNosPercent;
			}
			set
			{
				// The float comparison is exact, so any difference, however small, triggers a
				// write; NaN never equals itself and is written on every assignment.
				if (this._nextFreeNosPercent != value)
				{
					this._nextFreeNosPercent = value;
					GDEDataManager.SetFloat(this._key + "_" + nextFreeNosPercentKey, this._nextFreeNosPercent);
				}
			}
		}

		public string nextFreePet
		{
			get
			{
				return this._nextFreePet;
			}
			set
			{
				if (this._nextFreePet != value)
				{
					this._nextFreePet = value;
					GDEDataManager.SetString(this._key + "_" + nextFreePetKey, this._nextFreePet);
				}
			}
		}

		public int nextMultiCoin
		{
			get
			{
				return this._nextMultiCoin;
			}
			set
			{
				if (this._nextMultiCoin != value)
				{
					this._nextMultiCoin = value;
					GDEDataManager.SetInt(this._key + "_" + nextMultiCoinKey, this._nextMultiCoin);
				}
			}
		}

		/// <summary>
		/// This is the only path by which list edits reach saved data. The whole list is written
		/// under "&lt;key&gt;_dailyMission", so call it after adding, removing or reordering
		/// missions.
		/// </summary>
		public void Set_dailyMission()
		{
			GDEDataManager.SetCustomList<GDEDailyMissionData>(this._key + "_" + dailyMissionKey, this.dailyMission);
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			// Set first because LoadFromSavedData and every setter build their keys from it.
			this._key = dataKey;
			// A missing game-data entry leaves the fields as they were and lets only saved values
			// change them.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			// Dictionary values land directly in the backing fields, bypassing the setters, so
			// loading never writes to saved data.
			DictionaryExtensions.TryGetInt(dict, moneyKey, out this._money);
			DictionaryExtensions.TryGetInt(dict, goldKey, out this._gold);
			DictionaryExtensions.TryGetString(dict, nowcarKey, out this._nowcar);
			DictionaryExtensions.TryGetString(dict, nowSceneKey, out this._nowScene);
			DictionaryExtensions.TryGetString(dict, nowPetKey, out this._nowPet);
			DictionaryExtensions.TryGetBool(dict, lowDailyMissionPriorityKey, out this._lowDailyMissionPriority);
			DictionaryExtensions.TryGetBool(dict, isInfiniteMoneyKey, out this._isInfiniteMoney);
			DictionaryExtensions.TryGetBool(dict, isInfiniteAllowDecreaseKey, out this._isInfiniteAllowDecrease);
			DictionaryExtensions.TryGetInt(dict, InfiniteMoneyValueKey, out this._InfiniteMoneyValue);
			DictionaryExtensions.TryGetInt(dict, initGarageLevelKey, out this._initGarageLevel);
			DictionaryExtensions.TryGetInt(dict, lotteryCoinKey, out this._lotteryCoin);
			DictionaryExtensions.TryGetFloat(dict, nextFreeNosPercentKey, out this._nextFreeNosPercent);
			DictionaryExtensions.TryGetString(dict, nextFreePetKey, out this._nextFreePet);
			DictionaryExtensions.TryGetInt(dict, nextMultiCoinKey, out this._nextMultiCoin);
			// The mission list is read the same way and, like the scalars, is then overlaid by a
			// saved list in LoadFromSavedData.
			DictionaryExtensions.TryGetCustomList<GDEDailyMissionData>(dict, dailyMissionKey, out this.dailyMission);
			// Must come last so that saved values override the game-data values just copied.
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			// Each current field value is passed as the fallback, so a field with nothing saved
			// keeps its game-data value. With money 100 in game data and 250 saved, money ends at
			// 250.
			this._money = GDEDataManager.GetInt(this._key + "_" + moneyKey, _money);
			this._gold = GDEDataManager.GetInt(this._key + "_" + goldKey, _gold);
			this._nowcar = GDEDataManager.GetString(this._key + "_" + nowcarKey, _nowcar);
			this._nowScene = GDEDataManager.GetString(this._key + "_" + nowSceneKey, _nowScene);
			this._nowPet = GDEDataManager.GetString(this._key + "_" + nowPetKey, _nowPet);
			this._lowDailyMissionPriority = GDEDataManager.GetBool(this._key + "_" + lowDailyMissionPriorityKey, _lowDailyMissionPriority);
			this._isInfiniteMoney = GDEDataManager.GetBool(this._key + "_" + isInfiniteMoneyKey, _isInfiniteMoney);
			this._isInfiniteAllowDecrease = GDEDataManager.GetBool(this._key + "_" + isInfiniteAllowDecreaseKey, _isInfiniteAllowDecrease);
			this._InfiniteMoneyValue = GDEDataManager.GetInt(this._key + "_" + InfiniteMoneyValueKey, _InfiniteMoneyValue);
			this._initGarageLevel = GDEDataManager.GetInt(this._key + "_" + initGarageLevelKey, _initGarageLevel);
			this._lotteryCoin = GDEDataManager.GetInt(this._key + "_" + lotteryCoinKey, _lotteryCoin);
			this._nextFreeNosPercent = GDEDataManager.GetFloat(this._key + "_" + nextFreeNosPercentKey, _nextFreeNosPercent);
			this._nextFreePet = GDEDataManager.GetString(this._key + "_" + nextFreePetKey, _nextFreePet);
			this._nextMultiCoin = GDEDataManager.GetInt(this._key + "_" + nextMultiCoinKey, _nextMultiCoin);
			// The list loaded from game data is the fallback; a saved list replaces it as a whole.
			this.dailyMission = GDEDataManager.GetCustomList<GDEDailyMissionData>(this._key + "_" + dailyMissionKey, dailyMission);
		}

		public void Reset_money()
		{
			// Every scalar reset follows this pattern: clear the one saved entry, fetch this
			// record's game-data dictionary and read the field back from it. The setter is not
			// used, so nothing is written again.
			GDEDataManager.ResetToDefault(this._key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, moneyKey, out this._money);
		}

		public void Reset_gold()
		{
			GDEDataManager.ResetToDefault(this._key, goldKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, goldKey, out this._gold);
		}

		public void Reset_nowcar()
		{
			GDEDataManager.ResetToDefault(this._key, nowcarKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, nowcarKey, out this._nowcar);
		}

		public void Reset_nowScene()
		{
			GDEDataManager.ResetToDefault(this._key, nowSceneKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, nowSceneKey, out this._nowScene);
		}

		public void Reset_nowPet()
		{
			GDEDataManager.ResetToDefault(this._key, nowPetKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, nowPetKey, out this._nowPet);
		}

		public void Reset_lowDailyMissionPriority()
		{
			GDEDataManager.ResetToDefault(this._key, lowDailyMissionPriorityKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, lowDailyMissionPriorityKey, out this._lowDailyMissionPriority);
		}

		public void Reset_isInfiniteMoney()
		{
			GDEDataManager.ResetToDefault(this._key, isInfiniteMoneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, isInfiniteMoneyKey, out this._isInfiniteMoney);
		}

		public void Reset_isInfiniteAllowDecrease()
		{
			GDEDataManager.ResetToDefault(this._key, isInfiniteAllowDecreaseKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, isInfiniteAllowDecreaseKey, out this._isInfiniteAllowDecrease);
		}

		public void Reset_InfiniteMoneyValue()
		{
			GDEDataManager.ResetToDefault(this._key, InfiniteMoneyValueKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, InfiniteMoneyValueKey, out this._InfiniteMoneyValue);
		}

		public void Reset_initGarageLevel()
		{
			GDEDataManager.ResetToDefault(this._key, initGarageLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, initGarageLevelKey, out this._initGarageLevel);
		}

		public void Reset_lotteryCoin()
		{
			GDEDataManager.ResetToDefault(this._key, lotteryCoinKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, lotteryCoinKey, out this._lotteryCoin);
		}

		public void Reset_nextFreeNosPercent()
		{
			GDEDataManager.ResetToDefault(this._key, nextFreeNosPercentKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetFloat(dict, nextFreeNosPercentKey, out this._nextFreeNosPercent);
		}

		public void Reset_nextFreePet()
		{
			GDEDataManager.ResetToDefault(this._key, nextFreePetKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, nextFreePetKey, out this._nextFreePet);
		}

		public void Reset_nextMultiCoin()
		{
			GDEDataManager.ResetToDefault(this._key, nextMultiCoinKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, nextMultiCoinKey, out this._nextMultiCoin);
		}

		public void Reset_dailyMission()
		{
			// Clearing the saved list first means the game-data list is the one the next two reads
			// see.
			GDEDataManager.ResetToDefault(this._key, dailyMissionKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetCustomList<GDEDailyMissionData>(dict, dailyMissionKey, out this.dailyMission);
			// The game-data list read just above is the fallback for any saved list under
			// "<key>_dailyMission".
			this.dailyMission = GDEDataManager.GetCustomList<GDEDailyMissionData>(this._key + "_" + dailyMissionKey, this.dailyMission);
			// Each mission then resets its own values. ForEach is called on the list directly, so
			// the list must be non-null at this point.
			this.dailyMission.ForEach(x =>
			{
				x.ResetAll();
			});
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			// All saved scalar entries and the saved list are cleared before reloading.
			GDEDataManager.ResetToDefault(this._key, moneyKey);
			GDEDataManager.ResetToDefault(this._key, goldKey);
			GDEDataManager.ResetToDefault(this._key, nowcarKey);
			GDEDataManager.ResetToDefault(this._key, nowSceneKey);
			GDEDataManager.ResetToDefault(this._key, nowPetKey);
			GDEDataManager.ResetToDefault(this._key, lowDailyMissionPriorityKey);
			GDEDataManager.ResetToDefault(this._key, isInfiniteMoneyKey);
			GDEDataManager.ResetToDefault(this._key, isInfiniteAllowDecreaseKey);
			GDEDataManager.ResetToDefault(this._key, InfiniteMoneyValueKey);
			GDEDataManager.ResetToDefault(this._key, initGarageLevelKey);
			GDEDataManager.ResetToDefault(this._key, lotteryCoinKey);
			GDEDataManager.ResetToDefault(this._key, nextFreeNosPercentKey);
			GDEDataManager.ResetToDefault(this._key, nextFreePetKey);
			GDEDataManager.ResetToDefault(this._key, nextMultiCoinKey);
			GDEDataManager.ResetToDefault(this._key, dailyMissionKey);
			// Runs before the final reload so that every mission in the list also gets its
			// ResetAll.
			this.Reset_dailyMission();
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			// With every saved entry cleared, LoadFromDict leaves the fields equal to the
			// game-data values, and it reads the list again, replacing the one Reset_dailyMission
			// built.
			this.LoadFromDict(this._key, dict);
		}
	}
}
