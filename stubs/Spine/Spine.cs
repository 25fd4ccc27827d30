// Replacement of spine-unity (Spine, Spine.Unity): skeleton components keeping their data asset and animation name; nothing is drawn.
using UnityEngine;

namespace Spine
{
    /// <summary>
    /// Named by an animation-event handler's signature (Worm.Tu).
    /// </summary>
    public class AnimationState
    {
    }

    public class Event
    {
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>
        /// The animation playing on track 0; empty clears it.
        /// </summary>
        [SerializeField]
        private string _animationName;

        public string AnimationName
        {
            get { return _animationName; }
            set { _animationName = value; }
        }

        /// <summary>
        /// Rebuilds the skeleton from skeletonDataAsset; the animation name is kept.
        /// </summary>
        public void Reset()
        {
        }
    }
}
