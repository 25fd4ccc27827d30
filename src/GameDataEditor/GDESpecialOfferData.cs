/*
 * Mirrors one special-offer record from GDEDataManager in private fields and keeps it in step both
 * ways. LoadFromDict fills the fields from a record dictionary. It then overlays what
 * GDEDataManager returns for each per-field key, which is the record key, an underscore and the
 * field name. Each property setter writes a changed value back under that same key; the items list
 * is written only through Set_items. The Reset_ methods restore one field's default, and ResetAll
 * restores every field, cascades into the referenced unlock item and each listed item, and reloads
 * the whole record.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[Serializable]
	public class GDESpecialOfferData : IGDEData, IGDEPropertyIcon, IGDEPropertyAvailable, IGDEPropertyUnLockItem, IGDEPropertyShowDuration, IGDEPropertyNormalWaitTime, IGDEPropertyPurchaseWaitTime
	{

		[SerializeField]
		private bool _available;

		[SerializeField]
		private int _showDuration;

		[SerializeField]
		private int _normalWaitTime;

		[SerializeField]
		private int _purchaseWaitTime;

		[SerializeField]
		private string _icon;

		[SerializeField]
		private GDEUnLockItemData _unLockItem;

		/// <summary>
		/// Public and mutable, so adding, removing or editing entries writes nothing by itself;
		/// call Set_items afterwards to store the whole list under key_items.
		/// </summary>
		public List<GDEUnLockItemData> items;

		/// <summary>
		/// These names serve twice: as the field names looked up in the record dictionary and as
		/// the suffix of the stored key, so renaming one changes both lookups.
		/// </summary>
		private static string availableKey = "available";

		private static string showDurationKey = "showDuration";

		private static string normalWaitTimeKey = "normalWaitTime";

		private static string purchaseWaitTimeKey = "purchaseWaitTime";

		private static string iconKey = "icon";

		private static string unLockItemKey = "unLockItem";

		private static string itemsKey = "items";

		/// <summary>
		/// The key stays empty until LoadFromDict or LoadFromSavedData assigns one, so a setter
		/// called before that builds a key such as "_available".
		/// </summary>
		public GDESpecialOfferData()
		{
			this._key = string.Empty;
		}

		public GDESpecialOfferData(string key)
		{
			this._key = key;
		}

		public bool available
		{
			get
			{
				return this._available;
			}
			set
			{
				// The write happens only on a change, so assigning the same value again makes no
				// GDEDataManager call; with record key "offer1" the value goes under
				// "offer1_available".
				if (this._available != value)
				{
					this._available = value;
					GDEDataManager.SetBool(this._key + "_" + availableKey, this._available);
				}
			}
		}

		public int showDuration
		{
			get
			{
				return this._showDuration;
			}
			set
			{
				if (this._showDuration != value)
				{
					this._showDuration = value;
					GDEDataManager.SetInt(this._key + "_" + showDurationKey, this._showDuration);
				}
			}
		}

		public int normalWaitTime
		{
			get
			{
				return this._normalWaitTime;
			}
			set
			{
				if (this._normalWaitTime != value)
				{
					this._normalWaitTime = value;
					GDEDataManager.SetInt(this._key + "_" + normalWaitTimeKey, this._normalWaitTime);
				}
			}
		}

		public int purchaseWaitTime
		{
			get
			{
				return this._purchaseWaitTime;
			}
			set
			{
				if (this._purchaseWaitTime != value)
				{
					this._purchaseWaitTime = value;
					GDEDataManager.SetInt(this._key + "_" + purchaseWaitTimeKey, this._purchaseWaitTime);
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

		public void Set_items()
		{
			GDEDataManager.SetCustomList<GDEUnLockItemData>(this._key + "_" + itemsKey, this.items);
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			// A null dictionary skips the record-level values; only the stored overlay runs, fed
			// the fields' current contents.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			DictionaryExtensions.TryGetBool(dict, availableKey, out this._available);
			DictionaryExtensions.TryGetInt(dict, showDurationKey, out this._showDuration);
			DictionaryExtensions.TryGetInt(dict, normalWaitTimeKey, out this._normalWaitTime);
			DictionaryExtensions.TryGetInt(dict, purchaseWaitTimeKey, out this._purchaseWaitTime);
			DictionaryExtensions.TryGetString(dict, iconKey, out this._icon);
			string valueString;
			// The record holds only a name string for the unlock item; the next line resolves it
			// to an object by looking it up in the static GDEDataManager.DataDictionary.
			DictionaryExtensions.TryGetString(dict, unLockItemKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, valueString, out this._unLockItem);
			// Unlike the unlock item, the list is read straight from this record's own dictionary.
			DictionaryExtensions.TryGetCustomList<GDEUnLockItemData>(dict, itemsKey, out this.items);
			// Runs last so stored per-field values replace the dictionary values just read.
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			// Each Get call receives the field's current value as its second argument, and on the
			// LoadFromDict path that is the value just read from the dictionary.
			this._available = GDEDataManager.GetBool(this._key + "_" + availableKey, _available);
			this._showDuration = GDEDataManager.GetInt(this._key + "_" + showDurationKey, _showDuration);
			this._normalWaitTime = GDEDataManager.GetInt(this._key + "_" + normalWaitTimeKey, _normalWaitTime);
			this._purchaseWaitTime = GDEDataManager.GetInt(this._key + "_" + purchaseWaitTimeKey, _purchaseWaitTime);
			this._icon = GDEDataManager.GetString(this._key + "_" + iconKey, _icon);
			this._unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, _unLockItem);
			this.items = GDEDataManager.GetCustomList<GDEUnLockItemData>(this._key + "_" + itemsKey, items);
		}

		/// <summary>
		/// Each single-field reset asks GDEDataManager to restore the default, fetches this
		/// record's dictionary again and re-reads only that one field from it.
		/// </summary>
		public void Reset_available()
		{
			GDEDataManager.ResetToDefault(this._key, availableKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetBool(dict, availableKey, out this._available);
		}

		public void Reset_showDuration()
		{
			GDEDataManager.ResetToDefault(this._key, showDurationKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, showDurationKey, out this._showDuration);
		}

		public void Reset_normalWaitTime()
		{
			GDEDataManager.ResetToDefault(this._key, normalWaitTimeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, normalWaitTimeKey, out this._normalWaitTime);
		}

		public void Reset_purchaseWaitTime()
		{
			GDEDataManager.ResetToDefault(this._key, purchaseWaitTimeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, purchaseWaitTimeKey, out this._purchaseWaitTime);
		}

		public void Reset_icon()
		{
			GDEDataManager.ResetToDefault(this._key, iconKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, iconKey, out this._icon);
		}

		public void Reset_unLockItem()
		{
			GDEDataManager.ResetToDefault(this._key, unLockItemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			string valueString;
			DictionaryExtensions.TryGetString(dict, unLockItemKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, valueString, out this._unLockItem);
			// Assigned through the property, so SetCustom runs only if GetCustom returns an object
			// other than the one just resolved from the dictionary.
			this.unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, this._unLockItem);
			// Cascades the reset into the referenced unlock item's own fields.
			this.unLockItem.ResetAll();
		}

		public void Reset_items()
		{
			GDEDataManager.ResetToDefault(this._key, itemsKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetCustomList<GDEUnLockItemData>(dict, itemsKey, out this.items);
			// The stored list is read over the dictionary list, then every entry is reset on its
			// own.
			this.items = GDEDataManager.GetCustomList<GDEUnLockItemData>(this._key + "_" + itemsKey, this.items);
			this.items.ForEach(x =>
			{
				x.ResetAll();
			});
		}

		/// <summary>
		/// Storage defaults are restored first, the two nested resets then cascade into child
		/// records, and the final LoadFromDict refills this object's own fields from the reset
		/// record.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, iconKey);
			GDEDataManager.ResetToDefault(this._key, availableKey);
			GDEDataManager.ResetToDefault(this._key, itemsKey);
			GDEDataManager.ResetToDefault(this._key, unLockItemKey);
			GDEDataManager.ResetToDefault(this._key, showDurationKey);
			GDEDataManager.ResetToDefault(this._key, normalWaitTimeKey);
			GDEDataManager.ResetToDefault(this._key, purchaseWaitTimeKey);
			this.Reset_unLockItem();
			this.Reset_items();
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
