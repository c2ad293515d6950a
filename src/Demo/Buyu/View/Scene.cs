/*
 * Runs the fishing game scene. Awake stamps the start tick. Start finishes the loading screen,
 * tilts the resolution root, clears coin animations, starts a periodic time check and picks a
 * background. Update, in the JingDian mode, offers the gift window once after three minutes.
 * GetOne finds the instance lazily by its scene path, and getPastTime measures seconds from the
 * stamped tick.
 */
using UnityEngine;
using System.Collections;
using Demo.Buyu.Logic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Network;

namespace Demo.Buyu.View
{
    class Scene : MonoBehaviour
    {
        #region View Object
        public UnityEngine.GameObject[] userInfo;

        public UISprite spriteBackground;
        public UnityEngine.GameObject ButtonJingJiChang;
        public UnityEngine.GameObject ButtonDaoDan;
        public UnityEngine.GameObject ButtonKuangBao;
        #endregion

        #region Data
        static Scene _instance;

        public bool showButtonJingJiChang = false;
        /// <summary>
        /// Static so getPastTime works without an instance; each Awake resets it, so elapsed time
        /// counts from the latest scene load.
        /// </summary>
        public static long sceneStartTime = 0;
		private bool isPushedBydjsLiBao = false;
        #endregion



        #region method
        public static float getPastTime()
        {
            // Ticks are divided as whole numbers before becoming a float, so the result truncates
            // to whole seconds: 25,000,000 ticks past the start give 2, not 2.5.
            return (ServerTime.GetOne().GetLocalTimeTick() - sceneStartTime) / System.TimeSpan.TicksPerSecond; //单位为秒
        }
        #endregion



        /// <summary>
        /// Sends a time check every 3 seconds for as long as the coroutine runs; the empty catch
        /// keeps one failed send from ending the loop.
        /// </summary>
        IEnumerator UpdateServerDeviation()
        {
            while (true)
            {
                yield return new WaitForSeconds(3);

                try
                {
                    RequestSender.Send_TIME_CHECK_REQUEST();
                }
                catch
                {
                }
            }
        }

        void Awake()
        {
            sceneStartTime = ServerTime.GetOne().GetLocalTimeTick();

            FishBase.lastCallFishUserId = 0; //防止守候中莫名的呼叫特殊鱼，服务器要根据0来判断
        }
        
        // Use this for initialization
        void Start()
        {
			Window_Loading.OnClose (.5f, 75);

            UnityEngine.GameObject.Find("UI Root/Resolution").transform.localEulerAngles = new Vector3(75, 0, 0);

            GoldAnimation.Clear();
            JinbiFrame.Clear();

            StartCoroutine(UpdateServerDeviation());

			if (!Game.GetOne().isPlayingJuLong()) {
				// Random.Range with ints excludes the upper bound, so index runs from 0 to
				// maxBGNum - 1, and WaterWave is told which one was chosen.
				int index = Random.Range (0, WaterWave.maxBGNum);
				spriteBackground.spriteName = "bg_" + index;
				WaterWave.currentBGIndex = index;
			}

			NewbieGuide.Step1();
        }
        
        
        /// <summary>
        /// Caches the component on the first successful lookup; while the object can't be found the
        /// result stays null and the path is searched again on the next call.
        /// </summary>
        public static Scene GetOne()
        {
            if (_instance == null)
            {
                GameObject obj = GOManager.getOne().Get("UI Root/Resolution/2DUI/Scene", string.Empty, true);
                if (obj != null)
                {
                    _instance = obj.GetComponent<Scene>();
                }
                else
                {
                    _instance = null;
                }
            }
            return _instance;
        }

		/// <summary>
		/// Counts frames between gift checks; it only advances while the JingDian mode is playing.
		/// </summary>
		int frame = 0;

        // Update is called once per frame
        void Update()
        {
            //如果正在精典场，打前先弹出大礼包
			if (Game.GetOne ().isPlayingJingDianType ()) {
				//每100帧检测一次
				frame ++;
				if( frame >= 100)
				{
					// Checked once per 100 frames, so the window appears at the first check after
					// 180 seconds, and the flag limits it to one push per Scene instance.
					if(!isPushedBydjsLiBao && getPastTime () > 180)
					{
						Window_bydjsLiBao.Push(2, 2);
						isPushedBydjsLiBao = true;
					}
					frame = 0;
				}
			
			}
        }

        void JingJiChangCallback()
        {
            ButtonJingJiChang.SetActive(true);
            TaskDanTouTipsPanel.Show(3, 4);
        }
    }
    
}
