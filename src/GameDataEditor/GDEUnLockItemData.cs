/*
 * Mirrors one unlock-item record: counts, list orders, coin and gold amounts, several strings, and
 * two references to type records. LoadFromDict reads each field from the record dictionary and
 * resolves the two reference strings through GDEDataManager.DataDictionary. It then overlays
 * stored values read under keys made of the record key, an underscore and the field name. Setters
 * write a changed value back under that key. ResetAll restores every field's default, cascades
 * into the unlock-type and item-type records and reloads the record; GDESpecialOfferData calls it
 * when it resets its unlock item and item list.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using GameDataEditor;

	/// <summary>
	/// Used as a child of special offers, both through their unLockItem field and inside their
	/// items list.
	/// </summary>
	[Serializable]
	public class GDEUnLockItemData : IGDEData, IGDEPropertyGoodCount, IGDEPropertyUnlockType, IGDEPropertyItemType, IGDEPropertyFirstPurchaseListOrder, IGDEPropertyOutletsPurchaseListOrder, IGDEPropertyCoin, IGDEPropertyGold, IGDEPropertyUsd, IGDEPropertyPurchaseId, IGDEPropertyFirstPurchaseUnlock, IGDEPropertyFirstPurchaseIcon, IGDEPropertyInfo
	{

		[SerializeField]
		private int _goodCount;

		[SerializeField]
		private int _firstPurchaseListOrder;

		[SerializeField]
		private int _outletsPurchaseListOrder;

		[SerializeField]
		private int _coin;

		[SerializeField]
		private int _gold;

		[SerializeField]
		private string _usd;

		[SerializeField]
		private string _purchaseId;

		[SerializeField]
		private string _firstPurchaseUnlock;

		[SerializeField]
		private string _firstPurchaseIcon;

		[SerializeField]
		private string _info;

		/// <summary>
		/// Held as an object reference, while the record itself holds only a name string that
		/// LoadFromDict resolves.
		/// </summary>
		[SerializeField]
		private GDEUnlockTypeData _unlockType;

		[SerializeField]
		private GDEItemTypeData _itemType;

		/// <summary>
		/// Each name is both the dictionary field name and the stored-key suffix; with record key
		/// "item3", coin is stored under "item3_coin".
		/// </summary>
		private static string goodCountKey = "goodCount";

		private static string firstPurchaseListOrderKey = "firstPurchaseListOrder";

		private static string outletsPurchaseListOrderKey = "outletsPurchaseListOrder";

		private static string coinKey = "coin";

		private static string goldKey = "gold";

		private static string usdKey = "usd";

		private static string purchaseIdKey = "purchaseId";

		private static string firstPurchaseUnlockKey = "firstPurchaseUnlock";

		private static string firstPurchaseIconKey = "firstPurchaseIcon";

		private static string infoKey = "info";

		private static string unlockTypeKey = "unlockType";

		private static string itemTypeKey = "itemType";

		/// <summary>
		/// Without a key, setters build keys like "_goodCount" until a load assigns one.
		/// </summary>
		public GDEUnLockItemData()
		{
			this._key = string.Empty;
		}

		public GDEUnLockItemData(string key)
		{
			this._key = key;
		}

		public int goodCount
		{
			get
			{
				return this._goodCount;
			}
			set
			{
				// Writes only on change, so reassigning the current count stores nothing.
				if (this._goodCount != value)
				{
					this._goodCount = value;
					GDEDataManager.SetInt(this._key + "_" + goodCountKey, this._goodCount);
				}
			}
		}

		public int firstPurchaseListOrder
		{
			get
			{
				return this._firstPurchaseListOrder;
			}
			set
			{
				if (this._firstPurchaseListOrder != value)
				{
					this._firstPurchaseListOrder = value;
					GDEDataManager.SetInt(this._key + "_" + firstPurchaseListOrderKey, this._firstPurchaseListOrder);
				}
			}
		}

		public int outletsPurchaseListOrder
		{
			get
			{
				return this._outletsPurchaseListOrder;
			}
			set
			{
				if (this._outletsPurchaseListOrder != value)
				{
					this._outletsPurchaseListOrder = value;
					GDEDataManager.SetInt(this._key + "_" + outletsPurchaseListOrderKey, this._outletsPurchaseListOrder);
				}
			}
		}

		public int coin
		{
			get
			{
				return this._coin;
			}
			set
			{
				if (this._coin != value)
				{
					this._coin = value;
					GDEDataManager.SetInt(this._key + "_" + coinKey, this._coin);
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
				if (this._gold != value)
				{
					this._gold = value;
					GDEDataManager.SetInt(this._key + "_" + goldKey, this._gold);
				}
			}
		}

		public string usd
		{
			get
			{
				return this._usd;
			}
			set
			{
				// String != compares contents, so an equal string from elsewhere is not written
				// again, while changing to or from null counts as a change and is written.
				if (this._usd != value)
				{
					this._usd = value;
					GDEDataManager.SetString(this._key + "_" + usdKey, this._usd);
				}
			}
		}

		public string purchaseId
		{
			get
			{
				return this._purchaseId;
			}
			set
			{
				if (this._purchaseId != value)
				{
					this._purchaseId = value;
					GDEDataManager.SetString(this._key + "_" + purchaseIdKey, this._purchaseId);
				}
			}
		}

		public string firstPurchaseUnlock
		{
			get
			{
				return this._firstPurchaseUnlock;
			}
			set
			{
				if (this._firstPurchaseUnlock != value)
				{
					this._firstPurchaseUnlock = value;
					GDEDataManager.SetString(this._key + "_" + firstPurchaseUnlockKey, this._firstPurchaseUnlock);
				}
			}
		}

		public string firstPurchaseIcon
		{
			get
			{
				return this._firstPurchaseIcon;
			}
			set
			{
				if (this._firstPurchaseIcon != value)
				{
					this._firstPurchaseIcon = value;
					GDEDataManager.SetString(this._key + "_" + firstPurchaseIconKey, this._firstPurchaseIcon);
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

		public GDEUnlockTypeData unlockType
		{
			get
			{
				return this._unlockType;
			}
			set
			{
				// The unlock type is stored as a nested object through SetCustom rather than as a
				// plain value.
				if (this._unlockType != value)
				{
					this._unlockType = value;
					GDEDataManager.SetCustom(this._key + "_" + unlockTypeKey, this._unlockType);
				}
			}
		}

		public GDEItemTypeData itemType
		{
			get
			{
				return this._itemType;
			}
			set
			{
				if (this._itemType != value)
				{
					this._itemType = value;
					GDEDataManager.SetCustom(this._key + "_" + itemTypeKey, this._itemType);
				}
			}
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
			// Each TryGet reads one named value from the record dictionary straight into its field
			// through an out argument.
			DictionaryExtensions.TryGetInt(dict, goodCountKey, out this._goodCount);
			DictionaryExtensions.TryGetInt(dict, firstPurchaseListOrderKey, out this._firstPurchaseListOrder);
			DictionaryExtensions.TryGetInt(dict, outletsPurchaseListOrderKey, out this._outletsPurchaseListOrder);
			DictionaryExtensions.TryGetInt(dict, coinKey, out this._coin);
			DictionaryExtensions.TryGetInt(dict, goldKey, out this._gold);
			DictionaryExtensions.TryGetString(dict, usdKey, out this._usd);
			DictionaryExtensions.TryGetString(dict, purchaseIdKey, out this._purchaseId);
			DictionaryExtensions.TryGetString(dict, firstPurchaseUnlockKey, out this._firstPurchaseUnlock);
			DictionaryExtensions.TryGetString(dict, firstPurchaseIconKey, out this._firstPurchaseIcon);
			DictionaryExtensions.TryGetString(dict, infoKey, out this._info);
			// valueString is reused for both references; each holds a name, not the nested data
			// itself.
			string valueString;
			DictionaryExtensions.TryGetString(dict, unlockTypeKey, out valueString);
			// Resolution looks the name up in the static DataDictionary, not in this record's
			// dictionary.
			DictionaryExtensions.TryGetCustom<GDEUnlockTypeData>(GDEDataManager.DataDictionary, valueString, out this._unlockType);
			DictionaryExtensions.TryGetString(dict, itemTypeKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEItemTypeData>(GDEDataManager.DataDictionary, valueString, out this._itemType);
			// Runs last so any stored per-field value replaces the dictionary value.
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			// Each Get call receives the field's current value as its second argument, and on the
			// LoadFromDict path that is the dictionary value.
			this._goodCount = GDEDataManager.GetInt(this._key + "_" + goodCountKey, _goodCount);
			this._firstPurchaseListOrder = GDEDataManager.GetInt(this._key + "_" + firstPurchaseListOrderKey, _firstPurchaseListOrder);
			this._outletsPurchaseListOrder = GDEDataManager.GetInt(this._key + "_" + outletsPurchaseListOrderKey, _outletsPurchaseListOrder);
			this._coin = GDEDataManager.GetInt(this._key + "_" + coinKey, _coin);
			this._gold = GDEDataManager.GetInt(this._key + "_" + goldKey, _gold);
			this._usd = GDEDataManager.GetString(this._key + "_" + usdKey, _usd);
			this._purchaseId = GDEDataManager.GetString(this._key + "_" + purchaseIdKey, _purchaseId);
			this._firstPurchaseUnlock = GDEDataManager.GetString(this._key + "_" + firstPurchaseUnlockKey, _firstPurchaseUnlock);
			this._firstPurchaseIcon = GDEDataManager.GetString(this._key + "_" + firstPurchaseIconKey, _firstPurchaseIcon);
			this._info = GDEDataManager.GetString(this._key + "_" + infoKey, _info);
			// The two references are read as whole objects under key_unlockType and key_itemType.
			this._unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>(this._key + "_" + unlockTypeKey, _unlockType);
			this._itemType = GDEDataManager.GetCustom<GDEItemTypeData>(this._key + "_" + itemTypeKey, _itemType);
		}

		/// <summary>
		/// Single-field resets share one pattern: restore the default in GDEDataManager, fetch this
		/// record's dictionary and re-read that field only.
		/// </summary>
		public void Reset_goodCount()
		{
			GDEDataManager.ResetToDefault(this._key, goodCountKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, goodCountKey, out this._goodCount);
		}

		public void Reset_firstPurchaseListOrder()
		{
			GDEDataManager.ResetToDefault(this._key, firstPurchaseListOrderKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, firstPurchaseListOrderKey, out this._firstPurchaseListOrder);
		}

		public void Reset_outletsPurchaseListOrder()
		{
			GDEDataManager.ResetToDefault(this._key, outletsPurchaseListOrderKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, outletsPurchaseListOrderKey, out this._outletsPurchaseListOrder);
		}

		public void Reset_coin()
		{
			GDEDataManager.ResetToDefault(this._key, coinKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, coinKey, out this._coin);
		}

		public void Reset_gold()
		{
			GDEDataManager.ResetToDefault(this._key, goldKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, goldKey, out this._gold);
		}

		public void Reset_usd()
		{
			GDEDataManager.ResetToDefault(this._key, usdKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, usdKey, out this._usd);
		}

		public void Reset_purchaseId()
		{
			GDEDataManager.ResetToDefault(this._key, purchaseIdKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, purchaseIdKey, out this._purchaseId);
		}

		public void Reset_firstPurchaseUnlock()
		{
			GDEDataManager.ResetToDefault(this._key, firstPurchaseUnlockKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, firstPurchaseUnlockKey, out this._firstPurchaseUnlock);
		}

		public void Reset_firstPurchaseIcon()
		{
			GDEDataManager.ResetToDefault(this._key, firstPurchaseIconKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, firstPurchaseIconKey, out this._firstPurchaseIcon);
		}

		public void Reset_info()
		{
			GDEDataManager.ResetToDefault(this._key, infoKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, infoKey, out this._info);
		}

		/// <summary>
		/// Reference fields need more than a re-read: the default is a name, which is resolved to
		/// an object that is then reset in turn.
		/// </summary>
		public void Reset_unlockType()
		{
			GDEDataManager.ResetToDefault(this._key, unlockTypeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			string valueString;
			DictionaryExtensions.TryGetString(dict, unlockTypeKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEUnlockTypeData>(GDEDataManager.DataDictionary, valueString, out this._unlockType);
			// Goes through the setter, so SetCustom runs only when GetCustom returns a different
			// object from the one resolved from the dictionary just above.
			this.unlockType = GDEDataManager.GetCustom<GDEUnlockTypeData>(this._key + "_" + unlockTypeKey, this._unlockType);
			// Cascades into the unlock-type record, which resets its TypeName and reloads it.
			this.unlockType.ResetAll();
		}

		public void Reset_itemType()
		{
			GDEDataManager.ResetToDefault(this._key, itemTypeKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			string valueString;
			DictionaryExtensions.TryGetString(dict, itemTypeKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEItemTypeData>(GDEDataManager.DataDictionary, valueString, out this._itemType);
			this.itemType = GDEDataManager.GetCustom<GDEItemTypeData>(this._key + "_" + itemTypeKey, this._itemType);
			// Same cascade for the item-type record through its own ResetAll.
			this.itemType.ResetAll();
		}

		/// <summary>
		/// All twelve stored fields are restored first, then the two nested resets cascade, and the
		/// final LoadFromDict reloads this object's fields from the reset record.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, goodCountKey);
			GDEDataManager.ResetToDefault(this._key, unlockTypeKey);
			GDEDataManager.ResetToDefault(this._key, itemTypeKey);
			GDEDataManager.ResetToDefault(this._key, firstPurchaseListOrderKey);
			GDEDataManager.ResetToDefault(this._key, outletsPurchaseListOrderKey);
			GDEDataManager.ResetToDefault(this._key, coinKey);
			GDEDataManager.ResetToDefault(this._key, goldKey);
			GDEDataManager.ResetToDefault(this._key, usdKey);
			GDEDataManager.ResetToDefault(this._key, purchaseIdKey);
			GDEDataManager.ResetToDefault(this._key, firstPurchaseUnlockKey);
			GDEDataManager.ResetToDefault(this._key, firstPurchaseIconKey);
			GDEDataManager.ResetToDefault(this._key, infoKey);
			this.Reset_unlockType();
			this.Reset_itemType();
			Dictionary<string, object> dict;
			// Fetched after the nested resets, so the reload sees the record as it stands once
			// everything is restored.
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
