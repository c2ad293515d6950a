// Stand-in for the Spine runtime: AnimationState (the animation tracks of one skeleton) and
// TrackEntry. Nothing is animated: SetAnimation gives an entry for the animation and keeps nothing.

namespace Spine
{
    public class TrackEntry
    {
        readonly string m_AnimationName;

        internal TrackEntry(string animationName)
        {
            m_AnimationName = animationName;
        }

        /// <summary>The animation's name, as the runtime prints a track entry.</summary>
        public override string ToString() => m_AnimationName ?? "<none>";
    }

    public class AnimationState
    {
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry(animationName);
        }
    }
}
