// Stand-in for the Spine runtime: AnimationState (the animation tracks of one skeleton) and
// TrackEntry. Nothing is animated: SetAnimation records the animation set on a track.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        readonly string m_AnimationName;

        internal TrackEntry(int trackIndex, string animationName, bool loop)
        {
            TrackIndex = trackIndex;
            m_AnimationName = animationName;
            Loop = loop;
        }

        public int TrackIndex { get; }
        public bool Loop { get; set; }

        /// <summary>The animation's name, as the runtime prints a track entry.</summary>
        public override string ToString() => m_AnimationName ?? "<none>";
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var e = new TrackEntry(trackIndex, animationName, loop);
            m_Tracks[trackIndex] = e;
            return e;
        }
    }
}
