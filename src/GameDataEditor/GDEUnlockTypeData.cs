/*
 * Mirrors a record holding a single TypeName string, using the same pattern as the other records.
 * The dictionary value is read first, then the stored value under key_TypeName, and the setter
 * writes changes back.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using GameDataEditor;

	[Serializable]
	public class GDEUnlockTypeData : IGDEData, IGDEPropertyTypeName
	{

		[SerializeField]
		private string _TypeName;

		private static string TypeNameKey = "TypeName";

		public GDEUnlockTypeData()
		{
			this._key = string.Empty;
		}

		public GDEUnlockTypeData(string key)
		{
			this._key = key;
		}

		public string TypeName
		{
			get
			{
				return this._TypeName;
			}
			set
			{
				if (this._TypeName != value)
				{
					this._TypeName = value;
					GDEDataManager.SetString(this._key + "_" + TypeNameKey, this._TypeName);
				}
			}
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			DictionaryExtensions.TryGetString(dict, TypeNameKey, out this._TypeName);
			// The overlay runs last, so a stored TypeName replaces the dictionary value.
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			this._TypeName = GDEDataManager.GetString(this._key + "_" + TypeNameKey, _TypeName);
		}

		public void Reset_TypeName()
		{
			GDEDataManager.ResetToDefault(this._key, TypeNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, TypeNameKey, out this._TypeName);
		}

		/// <summary>
		/// GDEUnLockItemData.Reset_unlockType ends its cascade here; with no nested records of its
		/// own, this only resets TypeName and reloads.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, TypeNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
