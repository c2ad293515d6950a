/*
 * Moves the dragon king endlessly along a fixed path and plays its hit reactions. Start registers
 * the instance and begins a 20 s iTween lap. When a lap completes, Disapear starts the next one.
 * Pause and Resume freeze and continue that tween, as BaoTa does around its strike.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.LongGong.Model;
using Demo.Common.Model;
using DG.Tweening;
using Demo.Lib;

namespace Demo.LongGong.View
{
    public class LongWang : MonoBehaviour
    {
        private static LongWang _instance = null;
        /// <summary>
        /// The last point repeats the first, so each lap ends where the next begins. The depth z
        /// swings between 1000 and 2500 along the way.
        /// </summary>
        private List<Vector3> pointList = new List<Vector3> { new Vector3(560, 370, 1000), new Vector3(1260, 370, 1000),
                                                       new Vector3(1210, 440, 2500), new Vector3(840, 440, 2500), new Vector3(560, 370, 1000)};
        public Animation m_animation;

        public static LongWang GetOne()
        {
            return _instance;
        }

        void Start()
        {
            _instance = this.gameObject.GetComponent<LongWang>();

            move();
        }

        void move()
        {
            iTween.MoveTo(gameObject, new Hashtable{ {"path",pointList.ToArray()},{"time",20},{"movetopath",false},
                {"orienttopath",true},{"isLocal", true},{"easeType",iTween.EaseType.linear},{"onupdate", "itweenupdate"},
                {"looktime",0.05f},{"lookahead",0.05f},{"oncomplete","Disapear"},{"oncompletetarget",gameObject}});
        }

        void Disapear()
        {
            move();
        }

        void Update()
        {
            float ajust = 1.0f;
            // Resets the scale to one every frame, so a scale change from elsewhere lasts at most
            // one frame.
            transform.localScale = Vector3.one * ajust;
        }

        public Vector3 GetPosition()
        {
            return transform.localPosition;
        }

        //停下
        public void Pause()
        {
            iTween.Pause(gameObject);
        }

        //走起
        public void Resume()
        {
            iTween.Resume(gameObject);
        }

        public void PlayAttacked1()
        {
            Demo.Common.Model.SoundCommon.PlayNo("ea");
            playAnimate("attacked");
            // The normal clip is crossfaded back after 1 s here, and after 1.8 s in PlayAttacked2.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
            {
                playAnimate("normal");
            }), 1.0f);
        }

        public void PlayAttacked2()
        {
            Demo.Common.Model.SoundCommon.PlayNo("ea");
            playAnimate("attacked02");
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
            {
                playAnimate("normal");
            }), 1.8f);
        }

        private void playAnimate(string action)
        {
            // Clips missing from m_animation are skipped instead of being passed to CrossFade.
            AnimationClip _clip = m_animation.GetClip(action);
            if (_clip != null)
            {
                m_animation.CrossFade(action);
            }
        }
    }
}
