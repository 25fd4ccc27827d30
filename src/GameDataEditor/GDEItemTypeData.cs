namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one item type. The key is the type name; it has no fields.
	/// </summary>
	[Serializable]
	public class GDEItemTypeData : IGDEData
	{

		public GDEItemTypeData()
		{
			this._key = string.Empty;
		}

		public GDEItemTypeData(string key)
		{
			this._key = key;
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
		}

		public void ResetAll()
		{
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
