/*
 * Shows a cloud transition panel. show creates it once, keeps it across scene loads and draws it
 * at sorting order 700, above the loading panel's 600. The panel plays the closing clouds and then
 * holds them still. OnClose waits, plays the opening clouds and destroys the panel. GetOne reads
 * instance directly, so show and OnClose are the entry points that set it or check it first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Common.Controller;

namespace Demo.Common.View
{
    /// <summary>
    /// 加载窗口，比如进入游戏的时候会有
    /// </summary>
    public class Window_LoadingYun : MonoBehaviour
    {

    
        public static GameObject instance = null;       //创建实例
        public GameObject yunkai;
        public GameObject yunguan;
        public GameObject yunbudong;

        /// <summary>
        /// 获得自己的一个唯一组件
        /// </summary>
        /// <returns></returns>
        public static Window_LoadingYun GetOne()
        {
            return instance.GetComponent<Window_LoadingYun>();
        }

        /// <summary>
        /// 显示加载页面
        /// </summary>
        /// <param name="jinDu"></param>
        /// <param name="Tips"></param>
        public static void show(float jinDu, String Tips = "")
        {
            if (instance == null)
            {
                //创建ui实例
                GameObject tmp = ResManager.getOne().Load(ResKey.Common_Window_LoadingYunPanel_Window) as GameObject;
                instance = GameObject.Instantiate(tmp) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("nodie").transform.parent;
                //变换属性
                instance.transform.localPosition = Vector3.zero;
                // Uses the same 2/1080 scale as the loading panel, but nothing here adjusts it
                // later for the aspect ratio.
                instance.transform.localScale = Vector3.one * 2f / (float)1080;
                if (Main.IsBuyuGaming())
                {
                    instance.transform.localEulerAngles = new Vector3(75f, 0, 0);
                }
                else
                {
                    instance.transform.localEulerAngles = Vector3.zero;
                }
                GameObject.DontDestroyOnLoad(instance);
            }
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            // Applied on every show, so a repeat call moves the panel to the current top depth.
            instance.GetComponent<UIPanel>().sortingOrder = 700;
            //播放云的动画
            GetOne().StartCoroutine(GetOne().lateShow());
        }

        /// <summary>
        /// 加载完毕后，消失
        /// </summary>
        public static void OnClose()
        {
            if (instance != null)
            {
                GetOne().StartCoroutine(GetOne().lateClose(2f));
            }
        }

        /// <summary>
        /// Runs on every show call and restarts the closing animation even if the clouds are
        /// already up.
        /// </summary>
        IEnumerator lateShow()
        {
            yunkai.SetActive(false);
            yunbudong.SetActive(false);
            yunguan.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            yunbudong.SetActive(true);
            yunguan.SetActive(false);
        }

        /// <summary>
        /// Total close time is the wait plus 1.5 s of opening clouds. OnClose passes 2 s, so the
        /// panel goes away about 3.5 s after the call. instance is cleared before Destroy so the
        /// next show creates a fresh panel.
        /// </summary>
        IEnumerator lateClose(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            yunbudong.SetActive(false);
            yunkai.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            instance = null;
            Destroy(this.gameObject);
        }

    }
}
