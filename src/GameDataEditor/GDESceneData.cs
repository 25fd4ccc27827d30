/*
 * Holds one scene's display-name term using the same load-then-overlay pattern as the other GDE
 * records. LoadFromDict sets _key and the game-data value, then a value saved under
 * "<key>_showName" takes precedence. The setter writes each real change back through
 * GDEDataManager.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Persistent record for one scene, holding the term of its display name.
	/// </summary>
	[Serializable]
	public class GDESceneData : IGDEData, IGDEPropertyShowName
	{

		[SerializeField]
		private string _showName;

		private static string showNameKey = "showName";

		public GDESceneData()
		{
			this._key = string.Empty;
		}

		public GDESceneData(string key)
		{
			this._key = key;
		}

		public string showName
		{
			get
			{
				return this._showName;
			}
			set
			{
				// An assignment that leaves the name unchanged is not written, so setting the same
				// name repeatedly makes no store call.
				if (this._showName != value)
				{
					this._showName = value;
					GDEDataManager.SetString(this._key + "_" + showNameKey, this._showName);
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
			DictionaryExtensions.TryGetString(dict, showNameKey, out this._showName);
			this.LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;
			// The value from the dictionary is the fallback, so the field changes only if a saved
			// name exists for this key.
			this._showName = GDEDataManager.GetString(this._key + "_" + showNameKey, _showName);
		}

		public void Reset_showName()
		{
			// Clears the saved name and re-reads it from the game-data dictionary, without writing
			// it back.
			GDEDataManager.ResetToDefault(this._key, showNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			DictionaryExtensions.TryGetString(dict, showNameKey, out this._showName);
		}

		/// <summary>
		/// Clears every saved key first, so the final LoadFromDict ends up with game-data defaults.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(this._key, showNameKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(this._key, out dict);
			this.LoadFromDict(this._key, dict);
		}
	}
}
