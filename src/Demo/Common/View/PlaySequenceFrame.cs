/*
 * Animates a UISprite by setting its sprite name to a prefix plus a frame number, driven by time
 * accumulated in FixedUpdate. Once mode stops near the last frame. Loop mode wraps around and can
 * hold the final frame for interval seconds before going on. The static helpers attach or reuse
 * the component, configure it and start play, or remove it.
 */
using UnityEngine;


namespace Demo.Common.View
{
    public enum PlayType : int
    {
        Once,   //整个序列播一次
        Loop    //整个序列一直循环
    }


    public class PlaySequenceFrame : MonoBehaviour
    {
        public UISprite spritePao;
        public PlayType playType = PlayType.Loop;
        public int maxFrame = 8;  // 序列帧最后帧
        public int framePerSec = 8; // 序列序列帧播放的帧率
        public string spriteNamePrefix = ""; // 序列零件命名

        public int startOffset = 0;
        public float interval = 0;
        private bool canInterval = false;
        private float intervalLastTime = 0;
        private int state = 1;
        private float time = 0;
        private int lastFrameIndex = 0;
        private int spriteIndex = 0;
        /// <summary>
        /// The frame index is the number of whole elapsed frames plus startOffset, then shifted by
        /// one and wrapped. For example, with 8 fps, maxFrame 8, offset 0 and time 0.3, the raw
        /// index is 2 and the sprite shown is prefix3.
        /// </summary>
        void FixedUpdate()
        {

            if (state == 1)
            {

                time += Time.deltaTime;
                spriteIndex = (int)(time * framePerSec) + startOffset;
                // Once mode pauses when the raw index reaches maxFrame - 1. The sprite already on
                // screen came from raw index maxFrame - 2, which after the shift of one is frame
                // maxFrame - 1.
                if (playType == PlayType.Once && spriteIndex >= maxFrame - 1)
                {
                    //播放结束
                    Pause();
                }
                else
                {
                    spriteIndex = (spriteIndex + 1) % maxFrame;
                    if (lastFrameIndex != spriteIndex)
                    {
                        spritePao.spriteName = spriteNamePrefix + spriteIndex;
                        lastFrameIndex = spriteIndex;
                        canInterval = true;
                    }
                }

            }
            // The hold frame is (startOffset + maxFrame - 1) % maxFrame, which is 7 for offset 0
            // and 8 frames. canInterval is set only when a new frame is shown and cleared when the
            // hold ends, so each arrival at that frame pauses once. Time stops growing while
            // paused, so play resumes where it stopped.
            if (playType == PlayType.Loop && interval > 0 && lastFrameIndex == ((startOffset + maxFrame - 1) % maxFrame) && canInterval )
            {

                if (intervalLastTime < interval)
                {
                    Pause();
                    intervalLastTime += Time.deltaTime;
                }
                else
                {
                    canInterval = false;
                    intervalLastTime = 0;
                    Continue();
                }
            }
        }
        /// <summary>
        /// Leaves state unchanged, so a paused animation stays paused.
        /// </summary>
        public void Reset()
        {
            time = 0;
            spriteIndex = 0;
        }
        public void Pause()
        {
            state = 0;
        }
        public void Continue()
        {
            state = 1;
        }
        public void Play()
        {
            Reset();
            state = 1;
        }
        //static function

        public static void PlayAnimate(GameObject go, string prefix, int totalFrame, int constFramePerSec = 8, PlayType playType = PlayType.Loop)
        {
            // Reuses an existing component, so calling again reconfigures the animation and
            // restarts it from frame zero.
            PlaySequenceFrame playSequenceFrame = GetAnimateCom(go);
            playSequenceFrame.spritePao = go.GetComponent<UISprite>();
            playSequenceFrame.maxFrame = totalFrame;
            playSequenceFrame.framePerSec = constFramePerSec;
            playSequenceFrame.spriteNamePrefix = prefix;
            playSequenceFrame.playType = playType;

            playSequenceFrame.Play();
        }

        public static PlaySequenceFrame GetAnimateCom(GameObject go)
        {
            PlaySequenceFrame com = go.GetComponent<PlaySequenceFrame>();
            if (com == null)
            {
                com = go.AddComponent<PlaySequenceFrame>();
            }
            return com;
        }

        public static void RemoveAnimateCom(GameObject go)
        {
            PlaySequenceFrame com = go.GetComponent<PlaySequenceFrame>();
            if (com != null)
            {
                GameObject.Destroy(go.GetComponent<PlaySequenceFrame>());
            }
        }
    }
}
