/*
 * Serializable container whose only content is a list of AnimSequenceItem entries.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using System;
namespace BRAVONIA.UI
{ 
    [Serializable]
    public class AnimSequenceItems
    {
        public List<AnimSequenceItem> animSequenceItem;
    }
}
