/*
 * Holds one achievement mission's target, reward, progress, previous value, flags and linked
 * mission type, and saves each changed field under the record key plus "_" plus the field name.
 * For example, record "mission_3" saves preValue as "mission_3_preValue". LoadFromDict reads
 * game-data defaults and LoadFromSavedData lays saved values over them. Reset methods clear saved
 * keys and reread defaults. ResetAll also resets the linked GDEMissionTypeData record. A
 * constructor or load call must set the key before the setters run, since it prefixes every saved
 * key.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one achievement mission: its target value, reward and progress.
	/// </summary>
	[Serializable]
	public class GDEMissionData : IGDEData, IGDEPropertyMissionType, IGDEPropertyMissionName, IGDEPropertyValue, IGDEPropertyMoney, IGDEPropertyCurrentValue, IGDEPropertyIsUnlock, IGDEPropertyIsReward, IGDEPropertyMark
	{

		/// <summary>
		/// Linked record, kept in game data as a key string and looked up in
		/// GDEDataManager.DataDictionary when loaded.
		/// </summary>
		[SerializeField]
		private GDEMissionTypeData _missionType;

		[SerializeField]
		private string _missionName;

		[SerializeField]
		private float _value;

		[SerializeField]
		private int _money;

		[SerializeField]
		private float _currentValue;

		/// <summary>
		/// Backs preValue, which has no matching IGDEProperty interface in the class declaration.
		/// </summary>
		[SerializeField]
		private float _preValue;

		[SerializeField]
		private bool _isUnlock;

		[SerializeField]
		private bool _isReward;

		[SerializeField]
		private string _mark;

		/// <summary>
		/// These names are both game-data lookup keys and saved-key suffixes. Changing one leaves
		/// earlier saves under the old name unread.
		/// </summary>
		private static string missionTypeKey = "missionType";

		private static string missionNameKey = "missionName";

		private static string valueKey = "value";

		private static string moneyKey = "money";

		private static string currentValueKey = "currentValue";

		private static string preValueKey = "preValue";

		private static string isUnlockKey = "isUnlock";

		private static string isRewardKey = "isReward";

		private static string markKey = "mark";

		public GDEMissionData()
		{
			this._key = string.Empty;
		}

		/// <summary>
		/// Only the key is set. Fields stay at type defaults until a load call fills them.
		/// </summary>
		public GDEMissionData(string key)
		{
			this._key = key;
		}

		/// <summary>
		/// Reference comparison: reassigning the record already linked saves nothing.
		/// </summary>
		public GDEMissionTypeData missionType
		{
			get
			{
				return this._missionType;
			}
			set
			{
				if (this._missionType != value)
				{
					this._missionType = value;
					GDEDataManager.SetCustom(this._key + "_" + missionTypeKey, this._missionType);
				}
			}
		}

		public string missionName
		{
			get
			{
				return this._missionName;
			}
			set
			{
				if (this._missionName != value)
				{
					this._missionName = value;
					GDEDataManager.SetString(this._key + "_" + missionNameKey, this._missionName);
				}
			}
		}

		public float value
		{
			get
			{
				return this._value;
			}
			set
			{
				if (this._value != value)
				{
					this._value = value;
					GDEDataManager.SetFloat(this._key + "_" + valueKey, this._value);
				}
			}
		}

		public int money
		{
			get
			{
				return this._money;
			}
			set
			{
				if (this._money != value)
				{
					this._money = value;
					GDEDataManager.SetInt(this._key + "_" + moneyKey, this._money);
				}
			}
		}

		/// <summary>
		/// Progress is saved on every change, because the float comparison is exact. Assigning the
		/// current value writes nothing.
		/// </summary>
		public float currentValue
		{
			get
			{
				return this._currentValue;
			}
			set
			{
				if (this._currentValue != value)
				{
					this._currentValue = value;
					GDEDataManager.SetFloat(this._key + "_" + currentValueKey, this._currentValue);
				}
			}
		}

		public float preValue
		{
			get
			{
				return this._preValue;
			}
			set
			{
				if (this._preValue != value)
				{
					this._preValue = value;
					GDEDataManager.SetFloat(this._key + "_" + preValueKey, this._preValue);
				}
			}
		}

		public bool isUnlock
		{
			get
			{
				return this._isUnlock;
			}
			set
			{
				if (this._isUnlock != value)
				{
					this._isUnlock = value;
					GDEDataManager.SetBool(this._key + "_" + isUnlockKey, this._isUnlock);
				}
			}
		}

		public bool isReward
		{
			get
			{
				return this._isReward;
			}
			set
			{
				if (this._isReward != value)
				{
					this._isReward = value;
					GDEDataManager.SetBool(this._key + "_" + isRewardKey, this._isReward);
				}
			}
		}

		public string mark
		{
			get
			{
				return this._mark;
			}
			set
			{
				if (this._mark != value)
				{
					this._mark = value;
					GDEDataManager.SetString(this._key + "_" + markKey, this._mark);
				}
			}
		}

		/// <summary>
		/// Defaults are copied straight into the backing fields, so loading triggers no saves.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			// Without a game-data entry, saved values are applied over whatever the fields already
			// hold.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			string valueString;
			// The type arrives as a key string and becomes an instance only after the
			// DataDictionary lookup below.
			DictionaryExtensions.TryGetString(dict, missionTypeKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEMissionTypeData>(GDEDataManager.DataDictionary, valueString, out this._missionType);
			DictionaryExtensions.TryGetString(dict, missionNameKey, out this._missionName);
			DictionaryExtensions.TryGetFloat(dict, valueKey, out this._value);
			DictionaryExtensions.TryGetInt(dict, moneyKey, out this._money);
			DictionaryExtensions.TryGetFloat(dict, currentValueKey, out this._currentValue);
			DictionaryExtensions.TryGetFloat(dict, preValueKey, out this._preValue);
			DictionaryExtensions.TryGetBool(dict, isUnlockKey, out this._isUnlock);
			DictionaryExtensions.TryGetBool(dict, isRewardKey, out this._isReward);
			DictionaryExtensions.TryGetString(dict, markKey, out this._mark);
			// Must come after the defaults, because LoadFromSavedData falls back to the current
			// field values.
			this.LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Saved values win where present. For example, currentValue 0 from game data with a saved
		/// 12 ends as 12, and with nothing saved stays 0.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			this._missionType = GDEDataManager.GetCustom<GDEMissionTypeData>(this._key + "_" + missionTypeKey, _missionType);
			this._missionName = GDEDataManager.GetString(this._key + "_" + missionNameKey, _missionName);
			this._value = GDEDataManager.GetFloat(this._key + "_" + valueKey, _value);
			this._money = GDEDataManager.GetInt(this._key + "_" + moneyKey, _money);
			this._currentValue = GDEDataManager.GetFloat(this._key + "_" + currentValueKey, _currentValue);
			this._preValue = GDEDataManager.GetFloat(this._key + "_" + preValueKey, _preValue);
			this._isUnlock = GDEDataManager.GetBool(this._key + "_" + isUnlockKey, _isUnlock);
			this._isReward = GDEDataManager.GetBool(this._key + "_" + isRewardKey, _isReward);
			this._mark = GDEDataManager.GetString(this._key + "_" + markKey, _mark);
		}

		/// <summary>
		/// Goes through the missionType setter and then resets the linked record's own fields,
		/// unlike the scalar resets.
		/// </summary>
		public void Reset_missionType()
		{
			GDEDataManager.ResetToDefault(this._key, missionTypeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			string valueString;
			DictionaryExtensions.TryGetString(dict, missionTypeKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEMissionTypeData>(GDEDataManager.DataDictionary, valueString, out this._missionType);
			// After the clear above, this falls back to the default just resolved. An unchanged
			// value makes the setter skip the save.
			this.missionType = GDEDataManager.GetCustom<GDEMissionTypeData>(this._key + "_" + missionTypeKey, this._missionType);
			this.missionType.ResetAll();
		}

		/// <summary>
		/// Scalar reset pattern: clear the saved key, refetch this record's game-data dictionary,
		/// and copy the default into the field without writing to the store.
		/// </summary>
		public void Reset_missionName()
		{
			GDEDataManager.ResetToDefault(this._key, missionNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, missionNameKey, out this._missionName);
		}

		public void Reset_value()
		{
			GDEDataManager.ResetToDefault(this._key, valueKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetFloat(dict, valueKey, out this._value);
		}

		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(this._key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, moneyKey, out this._money);
		}

		public void Reset_currentValue()
		{
			GDEDataManager.ResetToDefault(this._key, currentValueKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetFloat(dict, currentValueKey, out this._currentValue);
		}

		/// <summary>
		/// Returns preValue to its game-data default. The saved entry is dropped, so later loads
		/// also see the default.
		/// </summary>
		public void Reset_preValue()
		{
			GDEDataManager.ResetToDefault(this._key, preValueKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetFloat(dict, preValueKey, out this._preValue);
		}

		public void Reset_isUnlock()
		{
			GDEDataManager.ResetToDefault(this._key, isUnlockKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, isUnlockKey, out this._isUnlock);
		}

		public void Reset_isReward()
		{
			GDEDataManager.ResetToDefault(this._key, isRewardKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, isRewardKey, out this._isReward);
		}

		public void Reset_mark()
		{
			GDEDataManager.ResetToDefault(this._key, markKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, markKey, out this._mark);
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, missionTypeKey);
			GDEDataManager.ResetToDefault(this._key, missionNameKey);
			GDEDataManager.ResetToDefault(this._key, valueKey);
			GDEDataManager.ResetToDefault(this._key, moneyKey);
			GDEDataManager.ResetToDefault(this._key, currentValueKey);
			GDEDataManager.ResetToDefault(this._key, preValueKey);
			GDEDataManager.ResetToDefault(this._key, isUnlockKey);
			GDEDataManager.ResetToDefault(this._key, isRewardKey);
			GDEDataManager.ResetToDefault(this._key, markKey);
			// Resets the linked mission type's contents. The LoadFromDict below only re-resolves
			// which record is linked.
			this.Reset_missionType();
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			// dict is null if the record has no game-data entry. LoadFromDict then reads only the
			// just-cleared saved data.
			this.LoadFromDict(this._key, dict);
		}
	}
}
