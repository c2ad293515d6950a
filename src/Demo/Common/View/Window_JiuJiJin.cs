/*
 * Shows the relief-gold panel when the player's gold runs out, and drives the claim request and
 * its countdown. Start registers the single instance and calls LowMoney. LowMoney sends a claim
 * request through SendLifegoldReq when gold is zero or less. The server reply arrives at the
 * static show, which either grants coins or shows a countdown, a daily-limit message or the claim
 * hint. The countdown is a LeanTween value tween that writes RemainSec through OnUpdateTween and
 * toString and finishes in endClock. Every static entry point reaches the component through
 * GetOne, which returns null until Start has run.
 */
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using UnityEngine;
using Demo.Common.View;
using Demo.Buyu.Network;
using Demo.Buyu.View;

namespace Demo.Common.View
{
    /// <summary>
    /// 窗口 -- 金子不足时获得的救济金
    /// </summary>
    public class Window_JiuJiJin : MonoBehaviour
    {

        /// <summary>
        /// Set in Start to this component's GameObject. Static calls made before Start find nothing
        /// through GetOne and skip their UI work.
        /// </summary>
        public static GameObject instance = null;
        /// <summary>
        /// True while the last reply carried a wait time, meaning a countdown is pending. It is
        /// cleared on a successful claim or when a reply has no reward pending.
        /// </summary>
        public static bool hasJiuJiJinWaiting = false;
        /// <summary>
        /// Read only by show. When the free claims are used up, it chooses which end message the
        /// panel shows.
        /// </summary>
        public static bool hasChargedLifeGold = false;
        /// <summary>
        /// 是否已经充值过
        /// </summary>
        public static bool chargedToday = false;

        /// <summary>
        /// 界面
        /// </summary>
        public GameObject JiuJiJin;

        public GameObject img;                          //图片
        public GameObject timer;                 //定时器
        public GameObject tips;                     //提示
        public GameObject tipsEnd;
        /// <summary>
        /// Seconds left in the countdown. It is static so the static toString can format it, and it
        /// is overwritten by setColck and by every tween update.
        /// </summary>
        public static int RemainSec = 0;

        /// <summary>
        /// 初始化（内置方法）
        /// </summary>
        void Start()
        {
            // A click passes the button object, so SendLifegoldReq sends flag 1. Calls from code
            // pass null and send flag 0.
            UIEventListener.Get(JiuJiJin).onClick = SendLifegoldReq;
            // Must come before the next two lines, which find the component through GetOne.
            instance = this.gameObject;
            // Hidden first so that LowMoney's visibility check lets it send the first request when
            // gold is at or below zero.
            Window_JiuJiJin.GetOne().JiuJiJin.SetActive(false);
            Window_JiuJiJin.LowMoney();
        }

        public static Window_JiuJiJin GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_JiuJiJin>();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gold at or below zero sends an automatic claim request, but only while the panel is
        /// hidden, so a visible panel or a running countdown is not requested again. Positive gold
        /// just hides the panel. Nothing happens before the role exists.
        /// </summary>
        public static void LowMoney(bool need = false)
        {
            if (UserInfo.Role == null) return;
            if (UserInfo.Role.Gold <= 0)
            {
                if (GetOne() != null && !Window_JiuJiJin.GetOne().JiuJiJin.activeSelf)
                {
                    Window_JiuJiJin.GetOne().SendLifegoldReq(null);
                }
            }
            else
            {
                if (GetOne() != null)
                {
                    GetOne().JiuJiJin.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Unlike LowMoney, this sends a request whatever the gold amount or panel state.
        /// </summary>
        public static void RefreshJJCState()
        {
            GetOne().SendLifegoldReq(null);
        }

        /// <summary>
        /// 领取成功显示领取信息,领取失败显示倒计时
        /// </summary>
        /// <param name="result"></param>
        public static void show(LifeGoldRep result)
        {
            // On success the panel is hidden. In the fishing game the player gets coin effects and
            // a cannon update request; elsewhere a dialog offers to start the game. In both cases
            // user info is refreshed afterwards.
            if (result.result)      //领取救济金成功
            {
                Window_JiuJiJin.hasJiuJiJinWaiting = false;
                if (GetOne() != null)
                {
                    GetOne().JiuJiJin.SetActive(false);
                }
                if (Main.IsBuyuGaming())
                {
                    //加金币
                    if (GetOne() != null)
                    {
                        // Stops the image's movement tween, which endClock had started.
                        GetOne().img.GetComponent<TweenPosition>().enabled = false;       //关闭图片的移动动画
                        // Calls LuoJinbi.Show at the cannon's up position, then queues ten coin
                        // sounds 0.15 s apart, with delays from 0 to 1.35 s.
                        LuoJinbi.Show(40, Pao.GetRolePao().GetPaoUpPos());
                        for (int i = 0; i < 10; ++i)
                            SoundCommon.PlayCoin0(i * 0.15f);
                    }
                    RequestSender.Send_CHANGE_CUR_MIN_CANNONBULLET_REQUEST();        //发领取救济金成功的请求（炮台最小改变） -- 最终还是走state状态的返回
                }
                else
                {
                    //提示框
                    MessageBox.Show("提示", "恭喜领取了"+result.rewardGold+"金币哦! 赶快进入游戏吧", 3, "返回", null, null, "确认", FunctionMenu.onStartGame, null);
                }
                //刷新自己的金子
                PackSender.GetUserInfo();
            }
            else     //领取救济金失败 -- 下次领取救济金的时间未到
            {
                // A failed claim with no reward pending has three cases. remainTimes 0 in the
                // fishing game shows an end message, -1 shows the come-back-tomorrow text, and any
                // other value hides the panel.
                if (result.rewardGold == 0)
                {
                    hasJiuJiJinWaiting = false;
                    if (GetOne() != null)
                    {
                        if (result.remainTimes == 0 && Main.IsBuyuGaming() && GetOne() != null)
                        {
                            GetOne().JiuJiJin.SetActive(true);
                            GetOne().timer.SetActive(false);
                            if (GetOne().tipsEnd != null)
                            {
                                GetOne().tips.SetActive(false);
                                // With hasChargedLifeGold set, the panel says the day's free gold
                                // is gone. With neither flag set, it asks for a recharge. With
                                // only chargedToday set, endClock restores the normal claim tips.
                                if (hasChargedLifeGold)
                                {
                                    GetOne().tipsEnd.GetComponent<UILabel>().text = "今日免费金币已领完,请明天再来!";
                                    GetOne().tipsEnd.SetActive(true);
                                }
                                else if (!chargedToday)
                                {
                                    GetOne().tipsEnd.GetComponent<UILabel>().text = "今日充值任意金额可再次领取";
                                    GetOne().tipsEnd.SetActive(true);
                                }
                                else
                                {
                                    GetOne().endClock();
                                }
                            }
                        }
                        else if (result.remainTimes == -1)
                        {
                            GetOne().JiuJiJin.SetActive(true);
                            GetOne().timer.SetActive(false);
                            if (GetOne().tipsEnd != null)
                            {
                                GetOne().tipsEnd.GetComponent<UILabel>().text = "今日免费金币已领完,请明天再来!";
                                GetOne().tipsEnd.SetActive(true);
                                GetOne().tips.SetActive(false);
                            }
                        }
                        else
                        {
                            GetOne().JiuJiJin.SetActive(false);
                        }
                    }
                }
                else
                {
                    //计算下次领取剩余时间
                    hasJiuJiJinWaiting = true;
                    // A failed claim with a non-zero rewardGold means a claim is waiting for time
                    // to pass, so remainSec starts the countdown.
                    if (GetOne() != null)
                    {
                        GetOne().JiuJiJin.SetActive(true);
                        GetOne().setColck(result.remainSec);
                    }
                }
            }
        }

        /// <summary>
        /// 设置定时器
        /// </summary>
        /// <param name="remainSec"></param>
        public void setColck(int remainSec)
        {
            // Zero ends at once and shows the claim tips, and a positive value starts the tween. A
            // negative value is stored but changes no UI.
            RemainSec = remainSec;
            if (remainSec == 0)
                endClock();
            else if (remainSec > 0)
                beginColck();
        }

        /// <summary>
        /// 开始定时器
        /// </summary>
        public void beginColck()
        {
            img.GetComponent<TweenPosition>().enabled = false;
            timer.SetActive(true);
            if (tipsEnd != null)
            {
                tipsEnd.SetActive(false);
            }
            tips.SetActive(false);
            int time = RemainSec;
            // Tweens from time down to 0 over time seconds, so the value drops by about one per
            // second. For example, 90 gives a 90-second countdown starting at 01:30.
            LeanTween.value(this.gameObject, OnUpdateTween, (float)time, 0, (float)time);
        }


        /// <summary>
        /// 结束定时器
        /// </summary>
        public void endClock()
        {
            // This is the claimable state: the image moves again, the timer hides and the claim
            // tips show.
            img.GetComponent<TweenPosition>().enabled = true;       //启动图片的移动动画
            timer.SetActive(false);
            if (tipsEnd != null)
            {
                tipsEnd.SetActive(false);
            }
            tips.SetActive(true);
        }

        void OnUpdateTween(float val)
        {
            // The cast truncates, so 4.7 displays as 4. The tween's final call with exactly 0
            // triggers endClock.
            RemainSec = (int)val;
            timer.GetComponent<UILabel>().text = toString();
            if (val == 0)
                endClock();
        }

        /// <summary>
        /// Formats minutes and seconds as two digits each and drops whole hours. For example, 3725
        /// gives 3725 % 3600 = 125, which is 2 min 5 s and prints as "02:05".
        /// </summary>
        public static string toString()
        {
            //剩余分钟
            string min = (RemainSec % 3600) / 60 < 10 ? "0" + (RemainSec % 3600) / 60 : "" + (RemainSec % 3600) / 60;
            //剩余秒
            string sec = (RemainSec % 3600) % 60 < 10 ? "0" + (RemainSec % 3600) % 60 : "" + (RemainSec % 3600) % 60;
            return min + ":" + sec;
        }

        /// <summary>
        /// 发送领取救济金的请求 -- flag = 1 表示点击了领取按钮
        /// </summary>
        /// <param name="button"></param>
        private void SendLifegoldReq(GameObject button)
        {
            // Flag 1 means the button was clicked. Flag 0 covers the automatic calls from Start,
            // LowMoney and RefreshJJCState.
            if (button == null)
                PackSender.Send_CMD_GAME_LIFEGOLD_REQ(0);
            else
                PackSender.Send_CMD_GAME_LIFEGOLD_REQ(1);
        }

        /// <summary>
        /// 购买金币 按钮回调 跳到充值界面
        /// </summary>
        /// <param name="button"></param>
        private static void GotoBuyGold(GameObject button)
        {
            Window_Mall.AutoShow(2);
        }
    }
}
