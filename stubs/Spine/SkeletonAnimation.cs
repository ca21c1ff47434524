// Stand-in for the Spine runtime (Spine, Spine.Unity): a skeleton animation component whose state keeps the animation set on each track; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    /// <summary>What one track plays.</summary>
    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public string AnimationName { get; internal set; }
        public bool Loop { get; set; }
    }

    /// <summary>The animations set on the tracks of one skeleton.</summary>
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks_ = new Dictionary<int, TrackEntry>();

        /// <summary>Plays the named animation on the track at once, replacing what it played.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { TrackIndex = trackIndex, AnimationName = animationName, Loop = loop };
            tracks_[trackIndex] = entry;
            return entry;
        }

        /// <summary>Stops what the track plays and empties it.</summary>
        public void ClearTrack(int trackIndex)
        {
            tracks_.Remove(trackIndex);
        }
    }
}

namespace Spine.Unity
{
    /// <summary>The component that animates a skeleton on its object.</summary>
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();
    }
}
