// Stand-in for the Spine runtime for Unity (spine-unity): SkeletonAnimation, the component that
// plays a Spine skeleton. Nothing is drawn: `state` exists as soon as the component does and
// records what the code asks it to play.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();
    }
}
