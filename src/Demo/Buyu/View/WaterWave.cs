/*
 * Drives a full-scene background change: a static call spawns a wave sprite at the right of the
 * background parent, and that wave's Start then slides it left across the screen. Start also
 * slides in a new background copy behind the wave and switches the music three seconds later. Both
 * slides run at the same speed in pixels per second, so their durations come from distance. When
 * the wave's slide ends, the wave and the old background are destroyed. Static tick stamps let
 * other code ask whether a wave or a fish tide is still in progress.
 */
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using System;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class WaterWave : MonoBehaviour
    {
        /// <summary>
        /// Seconds since Start, accumulated in Update to pick the wave animation frame.
        /// </summary>
        private float time;
        /// <summary>
        /// Shared across instances, and with currentBGIndex it decides which background sprite
        /// comes next.
        /// </summary>
        public static int maxBGNum = 3;
        private int MaxFrame = 2;
        private int framePerSec = 10;
        /// <summary>
        /// Pixels per second for both tweens; each duration is the distance divided by this value.
        /// </summary>
        private float speed = 500f;
        /// <summary>
        /// The background that was showing before this change; it is destroyed together with the
        /// wave in moveEnd.
        /// </summary>
        private GameObject bgOld;
        public static int currentBGIndex = 0;
        public static double YuQunLeaveTime = 0;

        private void Start()
        {
            if (!Game.GetOne().isPlayingJuLong())
            {
                // The 8-second argument is replaced by setTime, so the duration depends on the
                // start position. From the 1940 x set in ChangeScene, the duration is (1940 +
                // 1600) / 500 = 7.08 s.
                LeanTween.moveLocalX(base.gameObject, -1600f, 8f).setEase(LeanTweenType.linear).setTime((base.gameObject.transform.localPosition.x + 1600f) / speed).setOnComplete(new Action(moveEnd));
                changeBG();
            }
            // Runs whether or not the slide and background swap were started.
            StartCoroutine(changeBGM());

        }

        private void changeBG()
        {
            currentBGIndex++;
            // The lookup by the name "background" runs before the new copy is given that name. The
            // next scene change therefore finds this new copy as its old one.
            bgOld = GOManager.getOne().Get("background", string.Empty, false).gameObject;
            bgOld.GetComponent<UISprite>().depth = -2;
            GameObject bgNew = ResManager.getOne().Load(ResKey.Buyu_Common_Background) as GameObject;
            GameObject go = UnityEngine.Object.Instantiate(bgNew) as GameObject;
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/backgroundParent").transform;
            // Starts off to the right. The tween below takes 2720 / 500 = 5.44 s to bring it to x
            // 0.
            go.transform.localPosition = new Vector3(2720f, 0f, 10000f);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.name = "background";
            // Cycles through the three sprites: indexes 1, 2, 3, 4 give bg_1, bg_2, bg_0, bg_1.
            go.GetComponent<UISprite>().spriteName = "bg_" + WaterWave.currentBGIndex % WaterWave.maxBGNum;
            LeanTween.moveLocalX(go, 0f, 7f).setTime(go.transform.localPosition.x / speed).setEase(LeanTweenType.linear);
        }

        private void moveEnd()
        {
            // Called from the wave tween's completion, so the old background is removed only once
            // the wave has fully crossed.
            UnityEngine.Object.Destroy(base.gameObject);
            UnityEngine.Object.Destroy(bgOld);
        }

        private void Update()
        {

            time += Time.deltaTime;
            // Frame counter at 10 frames per second. For example, time 0.25 gives s = 2, then (2 +
            // 1) % 2 = 1, so waterWave_1 is shown.
            int s = (int)(time * framePerSec);
            s = (s + 1) % MaxFrame;
            // The sprite name is reassigned only when the frame actually changes, not on every
            // Update.
            if (lastSpriteIndex != s)
            {
                base.gameObject.GetComponent<UISprite>().spriteName = "waterWave_" + s.ToString();
                lastSpriteIndex = s;
            }
        }
        /// <summary>
        /// DateTime ticks are 100 ns each, so 70,000,000 ticks is 7 seconds since the last
        /// ChangeScene.
        /// </summary>
        public static bool isWaving() { return (System.DateTime.Now.Ticks - WaterWave.lastWaveTime) < 70000000L; }
        /// <summary>
        /// 250,000,000 ticks is 25 seconds, a longer window than isWaving.
        /// </summary>
        public static bool isYuChaoing(){ return (System.DateTime.Now.Ticks - WaterWave.lastWaveTime) < 250000000L; }
        public static void ChangeScene()
        {
            // Stamped before the wave is created, so isWaving and isYuChaoing become true at once.
            WaterWave.lastWaveTime = System.DateTime.Now.Ticks;
            GameObject waterWave = ResManager.getOne().Load(ResKey.Buyu_Common_WaterWave) as GameObject;
            GameObject go = UnityEngine.Object.Instantiate(waterWave) as GameObject;
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/backgroundParent").transform;
            // The Start of the new instance reads this x to size its slide duration.
            go.transform.localPosition = new Vector3(1940f, 0f, 0f);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            SoundCommon.PlayWave();
        }
        public static long lastWaveTime = 0;

        private int lastSpriteIndex = 0;

        private System.Collections.IEnumerator changeBGM()
        {
            yield return new WaitForSeconds(3f);
            BGMAudio.trunBGM();
        }
    }
}
