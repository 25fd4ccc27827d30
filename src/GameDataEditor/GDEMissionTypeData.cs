/*
 * Keeps one mission type's name, two counting flags and info text in fields, and mirrors each
 * change into GDEDataManager under "<key>_<field>". LoadFromDict must run first. It sets _key,
 * copies the game-data dictionary into the fields, and then LoadFromSavedData overlays whatever
 * was saved under the same composite keys. After that each property setter writes straight
 * through, but only when the value really changes. The reset methods clear saved entries and take
 * values back from the game-data dictionary, so a reset field stops following an earlier saved
 * change.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one mission type: its name and info terms and how its value is counted.
	/// </summary>
	[Serializable]
	public class GDEMissionTypeData : IGDEData, IGDEPropertyInfo
	{

		[SerializeField]
		private string _missionTypeName;

		[SerializeField]
		private bool _isAccumulative;

		[SerializeField]
		private bool _isForwardCounter;

		[SerializeField]
		private string _info;

		/// <summary>
		/// These field names are shared by the game-data dictionary and the saved keys; with _key
		/// "m1" the name is saved as "m1_missionTypeName".
		/// </summary>
		private static string missionTypeNameKey = "missionTypeName";

		private static string isAccumulativeKey = "isAccumulative";

		private static string isForwardCounterKey = "isForwardCounter";

		private static string infoKey = "info";

		public GDEMissionTypeData()
		{
			this._key = string.Empty;
		}

		public GDEMissionTypeData(string key)
		{
			this._key = key;
		}

		public string missionTypeName
		{
			get
			{
				return this._missionTypeName;
			}
			set
			{
				// The comparison skips the store write when the same value is assigned again;
				// string != compares contents, so an equal but separate string is not saved.
				if (this._missionTypeName != value)
				{
					this._missionTypeName = value;
					GDEDataManager.SetString(this._key + "_" + missionTypeNameKey, this._missionTypeName);
				}
			}
		}

		public bool isAccumulative
		{
			get
			{
				return this._isAccumulative;
			}
			set
			{
				if (this._isAccumulative != value)
				{
					this._isAccumulative = value;
					GDEDataManager.SetBool(this._key + "_" + isAccumulativeKey, this._isAccumulative);
				}
			}
		}

		public bool isForwardCounter
		{
			get
			{
				return this._isForwardCounter;
			}
			set
			{
				if (this._isForwardCounter != value)
				{
					this._isForwardCounter = value;
					GDEDataManager.SetBool(this._key + "_" + isForwardCounterKey, this._isForwardCounter);
				}
			}
		}

		public string info
		{
			get
			{
				return this._info;
			}
			set
			{
				if (this._info != value)
				{
					this._info = value;
					GDEDataManager.SetString(this._key + "_" + infoKey, this._info);
				}
			}
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			// _key is set before anything else because every saved-data key below, and every later
			// setter call, is built from it.
			this._key = dataKey;
			// With no dictionary the fields keep their current values, and only saved data can
			// change them.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			DictionaryExtensions.TryGetString(dict, missionTypeNameKey, out this._missionTypeName);
			DictionaryExtensions.TryGetBool(dict, isAccumulativeKey, out this._isAccumulative);
			DictionaryExtensions.TryGetBool(dict, isForwardCounterKey, out this._isForwardCounter);
			DictionaryExtensions.TryGetString(dict, infoKey, out this._info);
			// This runs after the dictionary copy so that a saved value, where one exists, takes
			// precedence over the game-data value.
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			// The current field is passed as the fallback, so a key with nothing saved leaves the
			// value from the dictionary in place.
			this._missionTypeName = GDEDataManager.GetString(this._key + "_" + missionTypeNameKey, _missionTypeName);
			this._isAccumulative = GDEDataManager.GetBool(this._key + "_" + isAccumulativeKey, _isAccumulative);
			this._isForwardCounter = GDEDataManager.GetBool(this._key + "_" + isForwardCounterKey, _isForwardCounter);
			this._info = GDEDataManager.GetString(this._key + "_" + infoKey, _info);
		}

		public void Reset_missionTypeName()
		{
			// Only this field's saved entry is cleared. The value is then re-read from the
			// game-data dictionary rather than from saved data, and no setter runs, so nothing is
			// written back.
			GDEDataManager.ResetToDefault(this._key, missionTypeNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, missionTypeNameKey, out this._missionTypeName);
		}

		public void Reset_isAccumulative()
		{
			GDEDataManager.ResetToDefault(this._key, isAccumulativeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, isAccumulativeKey, out this._isAccumulative);
		}

		public void Reset_isForwardCounter()
		{
			GDEDataManager.ResetToDefault(this._key, isForwardCounterKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, isForwardCounterKey, out this._isForwardCounter);
		}

		public void Reset_info()
		{
			GDEDataManager.ResetToDefault(this._key, infoKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, infoKey, out this._info);
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, missionTypeNameKey);
			GDEDataManager.ResetToDefault(this._key, isAccumulativeKey);
			GDEDataManager.ResetToDefault(this._key, isForwardCounterKey);
			GDEDataManager.ResetToDefault(this._key, infoKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
