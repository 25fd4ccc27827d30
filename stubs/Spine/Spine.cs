// Replacement of spine-unity (Spine, Spine.Unity): skeleton components keeping their data asset and animation state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public Animation(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }

        public Animation Animation { get; internal set; }

        public bool Loop { get; set; }
    }

    public class Event
    {
    }

    /// <summary>
    /// The animation playing on each track.
    /// </summary>
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName), Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void ClearTracks()
        {
            tracks.Clear();
        }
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

        [SerializeField]
        private string _animationName;

        public bool loop;

        public Spine.AnimationState state { get; private set; }

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        /// <summary>
        /// The animation on track 0; setting it starts that animation with the current loop flag.
        /// </summary>
        public string AnimationName
        {
            get
            {
                Spine.TrackEntry entry = state != null ? state.GetCurrent(0) : null;
                return entry != null ? entry.Animation.Name : null;
            }
            set
            {
                _animationName = value;
                if (state == null)
                {
                    Reset();
                }
                else if (string.IsNullOrEmpty(value))
                {
                    state.ClearTracks();
                }
                else
                {
                    state.SetAnimation(0, value, loop);
                }
            }
        }

        private void Awake()
        {
            Reset();
        }

        /// <summary>
        /// Rebuilds the skeleton from skeletonDataAsset: a new state starting the serialized animation.
        /// </summary>
        public void Reset()
        {
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(_animationName))
            {
                state.SetAnimation(0, _animationName, loop);
            }
        }
    }
}
