/*
 * Plays animal model animations. A counter in Update plays the idle clip at random frame intervals
 * unless dancing, and PlayDancing loops the dance clip on a timer for two rounds.
 */
using Demo.Lib;
using UnityEngine;

namespace Demo.ForestBall.View
{
    public class AnimalModel : MonoBehaviour
    {
        /// <summary>
        /// 动画帧数
        /// </summary>
        public int danceFrame = 0;
        public bool isDancing = false;
        /// <summary>
        /// 更新帧数
        /// </summary>
        private int intervalFrame = 60;
        /// <summary>
        /// Fetched again on each animate call rather than cached in Start.
        /// </summary>
        private Animation m_animation;
        private int frame = 0;
        //模型跳舞次数
        private int danceTimes = 0;

        protected void animate(string action)
        {
            // Set on every animation change. This fixed 30 fps is also what PlayDancing assumes
            // when it turns danceFrame into seconds.
            Application.targetFrameRate = 30;
            m_animation = base.gameObject.GetComponent<Animation>();
            bool isCurrentPlaying = m_animation.IsPlaying(action);
            // Returning while the same clip plays avoids restarting the crossfade.
            if (isCurrentPlaying) return;
            var clip = m_animation.GetClip(action);
            if (clip != null)
            {
                //动作的切换
                m_animation.CrossFade(action);
            }
        }

        public void PlayIdel()
        {
            animate("idel");
        }
        public void PlayDancing()
        {
            // Each call plays one round and schedules the next call. The third call resets the
            // counter and clears isDancing, so idle can resume.
            if (danceTimes < 2)
            {
                isDancing = true;
                animate("dancing");
                danceTimes++;
                GlobalTaskQueue.AddTask(delegate
                {
                    PlayDancing();
                }, this.danceFrame / 30f);
            }
            else
            {
                danceTimes = 0;
                isDancing = false;
            }
        }


        void Update()
        {
            frame++;
            // Idle fires when frame is a multiple of the interval, not a fixed count after the
            // last idle. At frame 60, a new interval of 200 next triggers at frame 200.
            if ((frame % intervalFrame == 0) && !isDancing)
            {
                PlayIdel();
                // The integer Random.Range excludes its upper bound, so intervals are 150 to 299
                // frames.
                intervalFrame = Random.Range(150, 300);
            }
        }
    }
}
