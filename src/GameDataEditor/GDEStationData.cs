/*
 * Mirrors one station record, a garage level and a distance, from GDEDataManager in two fields,
 * with the same scheme as the other records. Dictionary values are read first, then stored values
 * under key_garageLevel and key_distance, and the setters write changes back.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[Serializable]
	public class GDEStationData : IGDEData, IGDEPropertyDistance, IGDEPropertyGarageLevel
	{

		[SerializeField]
		private int _garageLevel;

		[SerializeField]
		private float _distance;

		private static string garageLevelKey = "garageLevel";

		private static string distanceKey = "distance";

		public GDEStationData()
		{
			this._key = string.Empty;
		}

		public GDEStationData(string key)
		{
			this._key = key;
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

		public float distance
		{
			get
			{
				return this._distance;
			}
			set
			{
				// For a float the != test is exact, and NaN never equals itself, so assigning NaN
				// calls SetFloat every time.
				if (this._distance != value)
				{
					this._distance = value;
					GDEDataManager.SetFloat(this._key + "_" + distanceKey, this._distance);
				}
			}
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			// With no dictionary the record-level values are skipped and only the stored overlay
			// is read.
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			DictionaryExtensions.TryGetInt(dict, garageLevelKey, out this._garageLevel);
			DictionaryExtensions.TryGetFloat(dict, distanceKey, out this._distance);
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			this._garageLevel = GDEDataManager.GetInt(this._key + "_" + garageLevelKey, _garageLevel);
			this._distance = GDEDataManager.GetFloat(this._key + "_" + distanceKey, _distance);
		}

		/// <summary>
		/// Resets only the garage level; the distance field is left as it was.
		/// </summary>
		public void Reset_garageLevel()
		{
			GDEDataManager.ResetToDefault(this._key, garageLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, garageLevelKey, out this._garageLevel);
		}

		public void Reset_distance()
		{
			GDEDataManager.ResetToDefault(this._key, distanceKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetFloat(dict, distanceKey, out this._distance);
		}

		/// <summary>
		/// Both keys are reset before the record is fetched, so LoadFromDict reads the defaults;
		/// there are no nested records to cascade into.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, distanceKey);
			GDEDataManager.ResetToDefault(this._key, garageLevelKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
