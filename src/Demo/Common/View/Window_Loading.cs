/*
 * Shows a single loading panel with a progress number, a bar, a moving sprite and a random tip.
 * show builds the panel once, keeps it across scene loads, raises its depth and hands off to
 * OnChangeJinDu. OnChangeJinDu starts a setDisplayProgress coroutine that counts the label up one
 * step every 0.02 s. OnClose plays closeTween in reverse, then destroys the panel and clears
 * instance and scale, so the next show builds a new one. Update rescales the width every frame to
 * match the screen's aspect ratio.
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
    public class Window_Loading : MonoBehaviour
    {
        /// <summary>
        /// 创建实例
        /// </summary>
        public static GameObject instance;
    
        public UISprite spriteTips;
        public GameObject Labeljindushu;
        public GameObject jindutiao;
        public UILabel labelTips;
        public TweenPosition closeTween;
        public GameObject pangxie;
        public GameObject guangtiao;
        private List<String> tipsList;
        /// <summary>
        /// Shared by show and Update. It is set to 2/1080 on every show and reset to 1 when the
        /// panel closes.
        /// </summary>
        private static float scale = 1f;

        /// <summary>
        /// Fills the tip list when the component object is constructed, which gives ShowDefaultTips
        /// its twelve entries to choose from.
        /// </summary>
        public Window_Loading()
        {
            List<String> tipsList = new List<String>();
            tipsList.Add("贵族等级越高，福利越多，每日最高可领取500万金币");
            tipsList.Add("5000倍以后捕获首领，概率获得最高品质的白金导弹");
            tipsList.Add("快使用你的金箍棒挑战龙王吧！导弹金币送给你");
            tipsList.Add("使用导弹概率获得最高5倍的金币，只能在捕鱼时才有效");
            tipsList.Add("龙宫每日挑战次数和贵族等级相关，贵族等级越高，次数越多");
            tipsList.Add("贵族等级越高，购买金币返利越多，最高返利30%");
            tipsList.Add("1000倍以后捕获首领，概率获得黄金导弹！");
            tipsList.Add("300倍以后捕获首领，概率获得各种品质的导弹");
            tipsList.Add("捕获首领掉落导弹，使用后获得大量金币，或赠送好友");
            tipsList.Add("购买月卡可持续领取大量金币和技能");
            tipsList.Add("参加大奖赛、使用寻宝卡、捕获首领、抽奖均可获得导弹");
            tipsList.Add("使用导弹后可以获得大量金币噢");
            this.tipsList = tipsList;
        }

        private String ShowDefaultTips()
        {
            int pos = UnityEngine.Random.Range(0, tipsList.Count);
            // Integer Random.Range excludes the upper bound, so the sprite suffix is 1, 2 or 3.
            GetOne().spriteTips.spriteName = "jindutiaoguanggao-" + UnityEngine.Random.Range(1, 4);
            return tipsList[pos];
        }

        public static Window_Loading GetOne()
        {
            return instance.GetComponent<Window_Loading>();
        }

        public static void show(float jinDu = 0f, String Tips = "")
        {
            // Set before the null check, so a panel that is already open gets the same scale
            // again.
            scale = 2f / (float)1080;
            if (instance == null)
            {
                GameObject tmp = ResManager.getOne().Load(ResKey.Common_Window_LoadingPanel_Window) as GameObject;
                instance = GameObject.Instantiate(tmp) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("nodie").transform.parent;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one * scale;
                // The panel is tilted 75 degrees in the fishing and tower games and flat
                // everywhere else.
                if (Main.IsBuyuGaming() || Main.IsPaTaGaming())
                {
                    instance.transform.localEulerAngles = new Vector3(75f, 0, 0);
                }
                else
                {
                    instance.transform.localEulerAngles = Vector3.zero;
                }
                // The panel survives scene loads. Only lateClose destroys it.
                GameObject.DontDestroyOnLoad(instance);
            }
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 600;

            if (Tips == string.Empty)
            {
                Tips = GetOne().ShowDefaultTips();
            }
            // Any request below 45 is replaced by a random integer from 25 to 44. For example,
            // show() with its default of 0 may start at 31.
            if (jinDu < 45)
            {
                jinDu = UnityEngine.Random.Range(25, 45);
            }
            OnChangeJinDu(jinDu, Tips);
        }

        public static void OnChangeJinDu(float jinDu, string Tips = "")
        {
            if (instance != null)
            {
                if (Tips != string.Empty)
                {
                    GetOne().labelTips.text = Tips;
                }
                // Values above 100 leave the bar untouched, and fractions are floored, so 67.9
                // becomes 67.
                if (jinDu <= 100)
                {
                    int jindudu = (int)Math.Floor(jinDu);
                    instance.GetComponent<Window_Loading>().StartCoroutine(instance.GetComponent<Window_Loading>().setDisplayProgress(jindudu));
                }
            }
        }

        /// <summary>
        /// 接口，如果进入游戏，让它屏幕翻转
        /// </summary>
        public static void OnClose(float waitTime = 0f, int EulerAngles = 75)
        {
            if (instance != null)
            {
                // Only a delayed close re-tilts the panel, to the given angle.
                if (waitTime > 0)
                {
                    instance.transform.localEulerAngles = new Vector3(EulerAngles, 0, 0);
                }
                instance.GetComponent<Window_Loading>().StartCoroutine(instance.GetComponent<Window_Loading>().lateClose(waitTime));
            }
        }

        IEnumerator lateClose(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            // Swapping from and to makes the tween run backwards from where the opening left it.
            UnityEngine.Vector3 tmp = closeTween.from;
            closeTween.from = closeTween.to;
            closeTween.to = tmp;
            closeTween.ResetToBeginning();
            closeTween.enabled = true;
            closeTween.PlayForward();
            yield return new WaitForSeconds(0.5f);
            instance = null;
            scale = 1f;
            Destroy(this.gameObject);
        }

        IEnumerator setDisplayProgress(int toProgress)
        {
            // Counting starts from the number already on the label, so each call continues from
            // where the last one stopped. Once the label is past 89, any request runs on to 100.
            int displayProgress = int.Parse(Labeljindushu.transform.GetComponent<UILabel>().text);
            if (displayProgress > 89)
            {
                toProgress = 100;
            }
            while (displayProgress < toProgress)
            {
                displayProgress++;
                // Another coroutine may already have moved the label further. Writing only when
                // this value is larger keeps the bar from stepping back.
                if (displayProgress > int.Parse(Labeljindushu.transform.GetComponent<UILabel>().text))
                {
                    Labeljindushu.transform.GetComponent<UILabel>().text = displayProgress + "";
                    //滚动条进度条
                    jindutiao.transform.GetComponent<UISprite>().width = (int)(50 + 1030 * displayProgress * 0.01f);
                    pangxie.transform.localPosition = new Vector3(-500 + displayProgress * 10.3f, pangxie.transform.localPosition.y);
                    yield return new WaitForSeconds(0.02f);
                }
            }
        }

        void Update()
        {
            // Stretches x by the screen's aspect ratio relative to 16:9. A 1920×1080 screen gives
            // 1, and 2340×1080 gives 2340×9/1080/16 = 1.21875.
            transform.localScale = new Vector3(Screen.width * 9f / Screen.height / 16f, 1, 1) * scale;
        }
    }
}
