/*
 * Holds the coin price of one upgrade step and saves it as record key plus "_money" whenever it
 * changes. Loading reads the game-data price and then any saved override. Resetting clears the
 * saved value so the game-data price returns.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one upgrade step, holding its coin price.
	/// </summary>
	[Serializable]
	public class GDELevelUpData : IGDEData, IGDEPropertyMoney
	{

		[SerializeField]
		private int _money;

		private static string moneyKey = "money";

		public GDELevelUpData()
		{
			this._key = string.Empty;
		}

		public GDELevelUpData(string key)
		{
			this._key = key;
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

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			if (dict == null)
			{
				this.LoadFromSavedData(dataKey);
				return;
			}
			DictionaryExtensions.TryGetInt(dict, moneyKey, out this._money);
			this.LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Falls back to the current _money, so a price with nothing saved keeps what LoadFromDict
		/// read.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			this._money = GDEDataManager.GetInt(this._key + "_" + moneyKey, _money);
		}

		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(this._key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetInt(dict, moneyKey, out this._money);
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, moneyKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
