// Replacement of the Game Data Editor runtime: base class of the generated GDE...Data records.
namespace GameDataEditor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    [Serializable]
    public abstract class IGDEData
    {
        [SerializeField]
        protected string _key;

        public string Key
        {
            get { return _key; }
        }

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);

        public abstract void LoadFromSavedData(string dataKey);
    }
}
