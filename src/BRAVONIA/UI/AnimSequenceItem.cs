// One tween of an AnimtionSequence step.
using System;

namespace BRAVONIA.UI
{
    [Serializable]
    public class AnimSequenceItem
    {
        public UITween tween;
    }
}
