/*
 * Holds one car's saved state as local fields that mirror game data: each property setter, only
 * when the value changes, writes through GDEDataManager under the car's key joined to the field
 * name, so key "car1" and garageLevel store at "car1_garageLevel". LoadFromDict takes defaults
 * from the car's game-data entry and then calls LoadFromSavedData, which overlays any saved value,
 * each read falling back to the field as just loaded. The gun, saw and hull lists are plain
 * fields, saved only by their Set_ methods. Each Reset_ method resets one field through
 * ResetToDefault and rereads it from the entry, and ResetAll does every field.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one car: unlock state, garage level, equipped weapons and hull, upgrade
	/// levels and the weapon and hull keys it can use.
	/// </summary>
	[Serializable]
	public class GDECarData : IGDEData, IGDEPropertyIsUnlock, IGDEPropertyGarageLevel, IGDEPropertyUnLockItem
	{

		/// <summary>
		/// The backing fields are serialized by Unity and are also what LoadFromSavedData passes as
		/// fallbacks, so whatever they hold at that moment wins when nothing is saved.
		/// </summary>
		[SerializeField]
		private bool _isUnlock;

		[SerializeField]
		private int _garageLevel;

		[SerializeField]
		private float _carSpeed;

		[SerializeField]
		private string _nowGun;

		[SerializeField]
		private string _nowSaw;

		[SerializeField]
		private string _nowHull;

		[SerializeField]
		private int _wheellevel;

		[SerializeField]
		private int _motolevel;

		[SerializeField]
		private int _noslevel;

		[SerializeField]
		private int _rotatelevel;

		[SerializeField]
		private int _lucklevel;

		[SerializeField]
		private GDEUnLockItemData _unLockItem;

		/// <summary>
		/// Public lists with no setter logic: adding or removing entries changes only this object
		/// until the matching Set_ method runs.
		/// </summary>
		public List<string> gunList;

		public List<string> sawList;

		public List<string> hullList;

		/// <summary>
		/// Field names in the game-data entry; saved values use them after the car's key and an
		/// underscore.
		/// </summary>
		private static string isUnlockKey = "isUnlock";

		private static string garageLevelKey = "garageLevel";

		private static string carSpeedKey = "carSpeed";

		private static string nowGunKey = "nowGun";

		private static string nowSawKey = "nowSaw";

		private static string nowHullKey = "nowHull";

		private static string wheellevelKey = "wheellevel";

		private static string motolevelKey = "motolevel";

		private static string noslevelKey = "noslevel";

		private static string rotatelevelKey = "rotatelevel";

		private static string lucklevelKey = "lucklevel";

		private static string unLockItemKey = "unLockItem";

		private static string gunListKey = "gunList";

		private static string sawListKey = "sawList";

		private static string hullListKey = "hullList";

		/// <summary>
		/// Leaves the key empty; LoadFromDict and LoadFromSavedData both set it before reading.
		/// </summary>
		public GDECarData()
		{
			this._key = string.Empty;
		}

		/// <summary>
		/// Sets only the key; fields keep their type defaults until a load call fills them.
		/// </summary>
		public GDECarData(string key)
		{
			this._key = key;
		}

		public bool isUnlock
		{
			get
			{
				return this._isUnlock;
			}
			set
			{
				// The inequality check means assigning the current value writes nothing to saved
				// data; every scalar setter below follows this pattern with the matching typed Set
				// call.
				if (this._isUnlock != value)
				{
					this._isUnlock = value;
					GDEDataManager.SetBool(this._key + "_" + isUnlockKey, this._isUnlock);
				}
			}
		}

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

		public float carSpeed
		{
			get
			{
				return this._carSpeed;
			}
			set
			{
				if (this._carSpeed != value)
				{
					this._carSpeed = value;
					// Floats are compared exactly, so 1.0 and 1.0000001 differ and the new value
					// is written.
					GDEDataManager.SetFloat(this._key + "_" + carSpeedKey, this._carSpeed);
				}
			}
		}

		public string nowGun
		{
			get
			{
				return this._nowGun;
			}
			set
			{
				if (this._nowGun != value)
				{
					this._nowGun = value;
					GDEDataManager.SetString(this._key + "_" + nowGunKey, this._nowGun);
				}
			}
		}

		public string nowSaw
		{
			get
			{
				return this._nowSaw;
			}
			set
			{
				if (this._nowSaw != value)
				{
					this._nowSaw = value;
					GDEDataManager.SetString(this._key + "_" + nowSawKey, this._nowSaw);
				}
			}
		}

		public string nowHull
		{
			get
			{
				return this._nowHull;
			}
			set
			{
				if (this._nowHull != value)
				{
					this._nowHull = value;
					GDEDataManager.SetString(this._key + "_" + nowHullKey, this._nowHull);
				}
			}
		}

		public int wheellevel
		{
			get
			{
				return this._wheellevel;
			}
			set
			{
				if (this._wheellevel != value)
				{
					this._wheellevel = value;
					GDEDataManager.SetInt(this._key + "_" + wheellevelKey, this._wheellevel);
				}
			}
		}

		public int motolevel
		{
			get
			{
				return this._motolevel;
			}
			set
			{
				if (this._motolevel != value)
				{
					this._motolevel = value;
					GDEDataManager.SetInt(this._key + "_" + motolevelKey, this._motolevel);
				}
			}
		}

		public int noslevel
		{
			get
			{
				return this._noslevel;
			}
			set
			{
				if (this._noslevel != value)
				{
					this._noslevel = value;
					GDEDataManager.SetInt(this._key + "_" + noslevelKey, this._noslevel);
				}
			}
		}

		public int rotatelevel
		{
			get
			{
				return this._rotatelevel;
			}
			set
			{
				if (this._rotatelevel != value)
				{
					this._rotatelevel = value;
					GDEDataManager.SetInt(this._key + "_" + rotatelevelKey, this._rotatelevel);
				}
			}
		}

		public int lucklevel
		{
			get
			{
				return this._lucklevel;
			}
			set
			{
				if (this._lucklevel != value)
				{
					this._lucklevel = value;
					GDEDataManager.SetInt(this._key + "_" + lucklevelKey, this._lucklevel);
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
				// Compared by reference, so a different object with equal contents is still
				// written, while changes made through the current object's own members are not
				// seen here.
				if (this._unLockItem != value)
				{
					this._unLockItem = value;
					GDEDataManager.SetCustom(this._key + "_" + unLockItemKey, this._unLockItem);
				}
			}
		}

		/// <summary>
		/// Writes the whole gunList under the car's key plus "_gunList"; call it after any change
		/// to the list, since nothing else saves it.
		/// </summary>
		public void Set_gunList()
		{
			GDEDataManager.SetStringList(this._key + "_" + gunListKey, this.gunList);
		}

		public void Set_sawList()
		{
			GDEDataManager.SetStringList(this._key + "_" + sawListKey, this.sawList);
		}

		public void Set_hullList()
		{
			GDEDataManager.SetStringList(this._key + "_" + hullListKey, this.hullList);
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			// With no game-data entry, only saved values are read, onto whatever the fields
			// already hold.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			string valueString;
			DictionaryExtensions.TryGetBool(dict, isUnlockKey, out this._isUnlock);
			DictionaryExtensions.TryGetInt(dict, garageLevelKey, out this._garageLevel);
			DictionaryExtensions.TryGetFloat(dict, carSpeedKey, out this._carSpeed);
			DictionaryExtensions.TryGetString(dict, nowGunKey, out this._nowGun);
			DictionaryExtensions.TryGetString(dict, nowSawKey, out this._nowSaw);
			DictionaryExtensions.TryGetString(dict, nowHullKey, out this._nowHull);
			DictionaryExtensions.TryGetInt(dict, wheellevelKey, out this._wheellevel);
			DictionaryExtensions.TryGetInt(dict, motolevelKey, out this._motolevel);
			DictionaryExtensions.TryGetInt(dict, noslevelKey, out this._noslevel);
			DictionaryExtensions.TryGetInt(dict, rotatelevelKey, out this._rotatelevel);
			DictionaryExtensions.TryGetInt(dict, lucklevelKey, out this._lucklevel);
			// The unlock item is stored in the entry as a key string and resolved against the
			// whole DataDictionary, not this car's entry.
			DictionaryExtensions.TryGetString(dict, unLockItemKey, out valueString);
			DictionaryExtensions.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, valueString, out this._unLockItem);
			DictionaryExtensions.TryGetStringList(dict, gunListKey, out this.gunList);
			DictionaryExtensions.TryGetStringList(dict, sawListKey, out this.sawList);
			DictionaryExtensions.TryGetStringList(dict, hullListKey, out this.hullList);
			// Runs last so saved values override the defaults just read; a field with nothing
			// saved keeps its entry default.
			this.LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Also called on its own when there is no entry; it sets the key first, since every saved
		/// key is built from it.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			// Each read gets the current field as its default, so each field must already hold its
			// entry value before this call.
			this._isUnlock = GDEDataManager.GetBool(this._key + "_" + isUnlockKey, _isUnlock);
			this._garageLevel = GDEDataManager.GetInt(this._key + "_" + garageLevelKey, _garageLevel);
			this._carSpeed = GDEDataManager.GetFloat(this._key + "_" + carSpeedKey, _carSpeed);
			this._nowGun = GDEDataManager.GetString(this._key + "_" + nowGunKey, _nowGun);
			this._nowSaw = GDEDataManager.GetString(this._key + "_" + nowSawKey, _nowSaw);
			this._nowHull = GDEDataManager.GetString(this._key + "_" + nowHullKey, _nowHull);
			this._wheellevel = GDEDataManager.GetInt(this._key + "_" + wheellevelKey, _wheellevel);
			this._motolevel = GDEDataManager.GetInt(this._key + "_" + motolevelKey, _motolevel);
			this._noslevel = GDEDataManager.GetInt(this._key + "_" + noslevelKey, _noslevel);
			this._rotatelevel = GDEDataManager.GetInt(this._key + "_" + rotatelevelKey, _rotatelevel);
			this._lucklevel = GDEDataManager.GetInt(this._key + "_" + lucklevelKey, _lucklevel);
			this._unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, _unLockItem);
			this.gunList = GDEDataManager.GetStringList(this._key + "_" + gunListKey, gunList);
			this.sawList = GDEDataManager.GetStringList(this._key + "_" + sawListKey, sawList);
			this.hullList = GDEDataManager.GetStringList(this._key + "_" + hullListKey, hullList);
		}

		public void Reset_isUnlock()
		{
			// Resets the saved value, then reads the default back from the car's game-data entry;
			// the other scalar Reset_ methods repeat this pattern.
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

		public void Reset_carSpeed()
		{
			GDEDataManager.ResetToDefault(this._key, carSpeedKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetFloat(dict, carSpeedKey, out this._carSpeed);
		}

		public void Reset_nowGun()
		{
			GDEDataManager.ResetToDefault(this._key, nowGunKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, nowGunKey, out this._nowGun);
		}

		public void Reset_nowSaw()
		{
			GDEDataManager.ResetToDefault(this._key, nowSawKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, nowSawKey, out this._nowSaw);
		}

		public void Reset_nowHull()
		{
			GDEDataManager.ResetToDefault(this._key, nowHullKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, nowHullKey, out this._nowHull);
		}

		public void Reset_wheellevel()
		{
			GDEDataManager.ResetToDefault(this._key, wheellevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, wheellevelKey, out this._wheellevel);
		}

		public void Reset_motolevel()
		{
			GDEDataManager.ResetToDefault(this._key, motolevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, motolevelKey, out this._motolevel);
		}

		public void Reset_noslevel()
		{
			GDEDataManager.ResetToDefault(this._key, noslevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, noslevelKey, out this._noslevel);
		}

		public void Reset_rotatelevel()
		{
			GDEDataManager.ResetToDefault(this._key, rotatelevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, rotatelevelKey, out this._rotatelevel);
		}

		public void Reset_lucklevel()
		{
			GDEDataManager.ResetToDefault(this._key, lucklevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, lucklevelKey, out this._lucklevel);
		}

		public void Reset_unLockItem()
		{
			GDEDataManager.ResetToDefault(this._key, unLockItemKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			string valueString;
			DictionaryExtensions.TryGetString(dict, unLockItemKey, out valueString);
			// Resolves the default unlock item by its key string, as LoadFromDict does.
			DictionaryExtensions.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, valueString, out this._unLockItem);
			// Then prefers any saved item, assigned through the property so a changed reference is
			// written back.
			this.unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(this._key + "_" + unLockItemKey, this._unLockItem);
			// Cascades the reset into the item's own fields; if no item resolves, this throws a
			// NullReferenceException.
			this.unLockItem.ResetAll();
		}

		public void Reset_gunList()
		{
			GDEDataManager.ResetToDefault(this._key, gunListKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			// Unlike the scalar resets, the list resets overlay any saved list after reading the
			// default.
			DictionaryExtensions.TryGetStringList(dict, gunListKey, out this.gunList);
			this.gunList = GDEDataManager.GetStringList(this._key + "_" + gunListKey, this.gunList);
		}

		public void Reset_sawList()
		{
			GDEDataManager.ResetToDefault(this._key, sawListKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetStringList(dict, sawListKey, out this.sawList);
			this.sawList = GDEDataManager.GetStringList(this._key + "_" + sawListKey, this.sawList);
		}

		public void Reset_hullList()
		{
			GDEDataManager.ResetToDefault(this._key, hullListKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetStringList(dict, hullListKey, out this.hullList);
			this.hullList = GDEDataManager.GetStringList(this._key + "_" + hullListKey, this.hullList);
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			// Every key is reset before any reload, so no field is reread while others still hold
			// saved values.
			GDEDataManager.ResetToDefault(this._key, isUnlockKey);
			GDEDataManager.ResetToDefault(this._key, garageLevelKey);
			GDEDataManager.ResetToDefault(this._key, carSpeedKey);
			GDEDataManager.ResetToDefault(this._key, nowGunKey);
			GDEDataManager.ResetToDefault(this._key, nowSawKey);
			GDEDataManager.ResetToDefault(this._key, nowHullKey);
			GDEDataManager.ResetToDefault(this._key, wheellevelKey);
			GDEDataManager.ResetToDefault(this._key, motolevelKey);
			GDEDataManager.ResetToDefault(this._key, noslevelKey);
			GDEDataManager.ResetToDefault(this._key, rotatelevelKey);
			GDEDataManager.ResetToDefault(this._key, lucklevelKey);
			GDEDataManager.ResetToDefault(this._key, unLockItemKey);
			GDEDataManager.ResetToDefault(this._key, gunListKey);
			GDEDataManager.ResetToDefault(this._key, sawListKey);
			GDEDataManager.ResetToDefault(this._key, hullListKey);
			// Besides reloading the reference, Reset_unLockItem cascades the reset into the nested
			// item's fields.
			this.Reset_unLockItem();
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			// LoadFromDict ends with LoadFromSavedData, so any value still saved would win over
			// the default.
			this.LoadFromDict(this._key, dict);
		}
	}
}
