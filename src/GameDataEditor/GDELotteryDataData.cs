/*
 * Holds one prize-wheel slot: its probability, info texts and icon name. Each setter saves a
 * changed value under the record key plus "_" plus the field name. Loading reads game-data
 * defaults and then lays any saved values over them. The Reset methods clear saved keys so the
 * game-data values return. No code here checks probabilities or sums them across slots.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one prize-wheel slot.
	/// </summary>
	[Serializable]
	public class GDELotteryDataData : IGDEData, IGDEPropertyIcon
	{

		/// <summary>
		/// Stored as given. No range check is applied, and the setter saves any change.
		/// </summary>
		[SerializeField]
		private float _probability;

		[SerializeField]
		private string _infoValue;

		[SerializeField]
		private string _icon;

		[SerializeField]
		private string _specialInfo;

		private static string probabilityKey = "probability";

		private static string infoValueKey = "infoValue";

		private static string iconKey = "icon";

		private static string specialInfoKey = "specialInfo";

		public GDELotteryDataData()
		{
			this._key = string.Empty;
		}

		public GDELotteryDataData(string key)
		{
			this._key = key;
		}

		/// <summary>
		/// Compared with exact float inequality. Setting 0.25 over 0.25 writes nothing, while
		/// 0.2500001 is saved.
		/// </summary>
		public float probability
		{
			get
			{
				return this._probability;
			}
			set
			{
				if (this._probability != value)
				{
					this._probability = value;
					GDEDataManager.SetFloat(this._key + "_" + probabilityKey, this._probability);
				}
			}
		}

		/// <summary>
		/// Of the four properties, only icon is covered by an interface in the class declaration.
		/// </summary>
		public string infoValue
		{
			get
			{
				return this._infoValue;
			}
			set
			{
				if (this._infoValue != value)
				{
					this._infoValue = value;
					GDEDataManager.SetString(this._key + "_" + infoValueKey, this._infoValue);
				}
			}
		}

		public string icon
		{
			get
			{
				return this._icon;
			}
			set
			{
				if (this._icon != value)
				{
					this._icon = value;
					GDEDataManager.SetString(this._key + "_" + iconKey, this._icon);
				}
			}
		}

		public string specialInfo
		{
			get
			{
				return this._specialInfo;
			}
			set
			{
				if (this._specialInfo != value)
				{
					this._specialInfo = value;
					GDEDataManager.SetString(this._key + "_" + specialInfoKey, this._specialInfo);
				}
			}
		}

		/// <summary>
		/// With a null dict only saved values are applied. Otherwise defaults go straight into the
		/// fields, bypassing the setters, before saved values replace them.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			DictionaryExtensions.TryGetFloat(dict, probabilityKey, out this._probability);
			DictionaryExtensions.TryGetString(dict, infoValueKey, out this._infoValue);
			DictionaryExtensions.TryGetString(dict, iconKey, out this._icon);
			DictionaryExtensions.TryGetString(dict, specialInfoKey, out this._specialInfo);
			this.LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Each field's current value is the fallback, so this must follow the defaults read by
		/// LoadFromDict to keep them for unsaved fields.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			this._probability = GDEDataManager.GetFloat(this._key + "_" + probabilityKey, _probability);
			this._infoValue = GDEDataManager.GetString(this._key + "_" + infoValueKey, _infoValue);
			this._icon = GDEDataManager.GetString(this._key + "_" + iconKey, _icon);
			this._specialInfo = GDEDataManager.GetString(this._key + "_" + specialInfoKey, _specialInfo);
		}

		/// <summary>
		/// Clears the saved key first, so the reread below yields the game-data default. It assigns
		/// the field directly, writing nothing back.
		/// </summary>
		public void Reset_probability()
		{
			GDEDataManager.ResetToDefault(this._key, probabilityKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetFloat(dict, probabilityKey, out this._probability);
		}

		public void Reset_infoValue()
		{
			GDEDataManager.ResetToDefault(this._key, infoValueKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, infoValueKey, out this._infoValue);
		}

		public void Reset_icon()
		{
			GDEDataManager.ResetToDefault(this._key, iconKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, iconKey, out this._icon);
		}

		public void Reset_specialInfo()
		{
			GDEDataManager.ResetToDefault(this._key, specialInfoKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, specialInfoKey, out this._specialInfo);
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, probabilityKey);
			GDEDataManager.ResetToDefault(this._key, infoValueKey);
			GDEDataManager.ResetToDefault(this._key, iconKey);
			GDEDataManager.ResetToDefault(this._key, specialInfoKey);
			// dict is null when the slot has no game-data entry. LoadFromDict then reads only
			// saved data, which has just been cleared.
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
