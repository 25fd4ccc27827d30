/*
 * Holds one item's type, unlock state, garage level, display texts and linked unlock record. Every
 * setter that changes a value saves it under the record key plus "_" plus the field name, e.g.
 * "saw_2_garageLevel". Loading reads game-data defaults and then lays saved values over them.
 * Resetting clears saved keys so the game-data defaults come back. The linked GDEUnLockItemData
 * record is reset whenever this item is fully reset.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one gun, saw, hull or pet. Its type also names the Resources folder of
	/// its prefab.
	/// </summary>
	[Serializable]
	public class GDEItemData : IGDEData, IGDEPropertyIsUnlock, IGDEPropertyGarageLevel, IGDEPropertyShowName, IGDEPropertyInfo, IGDEPropertyUnLockItem
	{

		/// <summary>
		/// Plain string with no validation; nothing here restricts which values it may take.
		/// </summary>
		[SerializeField]
		private string _type;

		[SerializeField]
		private bool _isUnlock;

		[SerializeField]
		private int _garageLevel;

		[SerializeField]
		private string _showName;

		[SerializeField]
		private string _info;

		/// <summary>
		/// Linked record stored in game data as a key string and resolved through
		/// GDEDataManager.DataDictionary when loaded.
		/// </summary>
		[SerializeField]
		private GDEUnLockItemData _unLockItem;

		/// <summary>
		/// Each name doubles as the game-data lookup key and the saved-key suffix, so changing one
		/// orphans existing saves.
		/// </summary>
		private static string typeKey = "type";

		private static string isUnlockKey = "isUnlock";

		private static string garageLevelKey = "garageLevel";

		private static string showNameKey = "showName";

		private static string infoKey = "info";

		private static string unLockItemKey = "unLockItem";

		public GDEItemData()
		{
			this._key = string.Empty;
		}

		public GDEItemData(string key)
		{
			this._key = key;
		}

		public string type
		{
			get
			{
				return this._type;
			}
			set
			{
				if (this._type != value)
				{
					this._type = value;
					GDEDataManager.SetString(this._key + "_" + typeKey, this._type);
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

		/// <summary>
		/// Int setter saves only on change; assigning the same level twice writes once.
		/// </summary>
		public int garageLevel
		{
			get
			{
				return this._garageLevel;
			}
			set
			{
				if (this._garageLevel != value)
				{
					this._garageLevel = value;
					GDEDataManager.SetInt(this._key + "_" + garageLevelKey, this._garageLevel);
				}
			}
		}

		public string showName
		{
			get
			{
				return this._showName;
			}
			set
			{
				if (this._showName != value)
				{
					this._showName = value;
					GDEDataManager.SetString(this._key + "_" + showNameKey, this._showName);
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

		public GDEUnLockItemData unLockItem
		{
			get
			{
				return this._unLockItem;
			}
			set
			{
				if (this._unLockItem != value)
				{
					this._unLockItem = value;
					GDEDataManager.SetCustom(this._key + "_" + unLockItemKey, this._unLockItem);
				}
			}
		}

		/// <summary>
		/// Reads defaults into the backing fields without using the setters, then overlays saved
		/// values through LoadFromSavedData.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			// Used only for unLockItem, whose game-data entry is a key string and not the record
			// itself.
			string valueString;
			DictionaryExtensions.TryGetString(dict, typeKey, out this._type);
			DictionaryExtensions.TryGetBool(dict, isUnlockKey, out this._isUnlock);
			DictionaryExtensions.TryGetInt(dict, garageLevelKey, out this._garageLevel);
			DictionaryExtensions.TryGetString(dict, showNameKey, out this._showName);
			DictionaryExtensions.TryGetString(dict, infoKey, out this._info);
			DictionaryExtensions.TryGetString(dict, unLockItemKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, valueString, out this._unLockItem);
			// Runs last so that saved values replace the defaults just read; a field with nothing
			// saved keeps its default.
			this.LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Each Get passes the field's current value as fallback, which is why the defaults must be
		/// loaded first.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			this._type = GDEDataManager.GetString(this._key + "_" + typeKey, _type);
			this._isUnlock = GDEDataManager.GetBool(this._key + "_" + isUnlockKey, _isUnlock);
			this._garageLevel = GDEDataManager.GetInt(this._key + "_" + garageLevelKey, _garageLevel);
			this._showName = GDEDataManager.GetString(this._key + "_" + showNameKey, _showName);
			this._info = GDEDataManager.GetString(this._key + "_" + infoKey, _info);
			this._unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, _unLockItem);
		}

		public void Reset_type()
		{
			GDEDataManager.ResetToDefault(this._key, typeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, typeKey, out this._type);
		}

		public void Reset_isUnlock()
		{
			GDEDataManager.ResetToDefault(this._key, isUnlockKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, isUnlockKey, out this._isUnlock);
		}

		public void Reset_garageLevel()
		{
			GDEDataManager.ResetToDefault(this._key, garageLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, garageLevelKey, out this._garageLevel);
		}

		public void Reset_showName()
		{
			GDEDataManager.ResetToDefault(this._key, showNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, showNameKey, out this._showName);
		}

		public void Reset_info()
		{
			GDEDataManager.ResetToDefault(this._key, infoKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, infoKey, out this._info);
		}

		/// <summary>
		/// Writes through the unLockItem setter, unlike the scalar resets, and then resets the
		/// linked record's own fields.
		/// </summary>
		public void Reset_unLockItem()
		{
			GDEDataManager.ResetToDefault(this._key, unLockItemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			string valueString;
			DictionaryExtensions.TryGetString(dict, unLockItemKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, valueString, out this._unLockItem);
			// If the saved key was cleared, this returns the default just resolved, so the setter
			// finds no change and saves nothing.
			this.unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, this._unLockItem);
			this.unLockItem.ResetAll();
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, typeKey);
			GDEDataManager.ResetToDefault(this._key, isUnlockKey);
			GDEDataManager.ResetToDefault(this._key, garageLevelKey);
			GDEDataManager.ResetToDefault(this._key, showNameKey);
			GDEDataManager.ResetToDefault(this._key, infoKey);
			GDEDataManager.ResetToDefault(this._key, unLockItemKey);
			// Done before the reload so the linked record's contents are reset; LoadFromDict only
			// re-resolves which record is linked.
			this.Reset_unLockItem();
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
