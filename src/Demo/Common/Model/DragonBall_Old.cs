/*
 * Coordinates the end of login and the first pop-ups shown in the hall. setBall records which
 * reply message types have arrived, and checkBall switches to the main panel once the login flag
 * is set and all eight required replies are present. showPush then opens at most one counted
 * prompt per pass. It takes the first eligible window from a fixed priority chain and uses
 * per-role, per-day LocalStorage keys so that each daily prompt appears once a day.
 */
using Demo.Common.Network;
using System;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.View;
using Demo.Common.Activity;

namespace Demo.Common.Model
{
    class DragonBall_Old
    {
        private static List<Message_First_CMD> Balls = new List<Message_First_CMD>();
        public static bool isPushing = false;
        /// <summary>
        /// With the limit at 1 and pushNum starting at 0, showPush's gate stays open until the
        /// first branch that opens a prompt increments pushNum.
        /// </summary>
        private static int pushNumLimit = 1;
        public static int pushNum = 0;

        public DragonBall_Old()
        {
        }

        public static void setBall(global::Demo.Common.Network.Message_First_CMD Ball)
        {
            if (!hasBall(Ball))
            {
                Balls.Add(Ball);
                // The check runs on every new arrival, so whichever required reply comes last
                // triggers the switch.
                checkBall();
            }
        
        }

        private static bool hasBall(Message_First_CMD Ball)
        {
            if (Balls.IndexOf(Ball) == -1)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        public static void checkBall()
        {
            if (LoginSuccess.LoginAtLastTime && hasBall(Message_First_CMD.CMD_MALL_GETLIST_REP) && hasBall(Message_First_CMD.CMD_VIP_CONFIG_REP) && hasBall(Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REP) && hasBall(Message_First_CMD.CMD_USEROTHERINFO_GET_REP) && hasBall(Message_First_CMD.CMD_GET_SELF_INFO_REP) && hasBall(Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP) && hasBall(Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REP) && hasBall(Message_First_CMD.CMD_GAME_COMMON_CONFIG_REP))
            {
                // Cleared first so that later arrivals or repeat calls do not show the main panel
                // again until LoginSuccess.LoginAtLastTime is set true again.
                LoginSuccess.LoginAtLastTime = false;

                Window_Loading.OnClose(0f,75);
               
                HallController.needShowPanel = ShowPanel.ShowPanel_Main;
                HallController.GetOne().ShowMainPanel();
            }
        }

        public static void clearBall()
        {
            Balls.Clear();
        }

        public static void showPush()
        {
            if (!isPushing && pushNumLimit > pushNum)
            {
                // The server time is read as ticks, and only its date part is used, to compare
                // with the last sign-in date.
                DateTime SysTime = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME);
                string TimeAll = SysTime.ToString("yyyy-MM-dd");
                string keyShouChong = "ShouChong_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                string keyYueKa = "UserYueKa_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                string keyVip = "UserVIP_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                string key7Day = "UserNoviceSevenDay_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                string activiteString = "Activities_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                // Priority order: Window_FirstLoginReward guide, then a new day since
                // Window_SignInPanel.lastSign, then Window_NoviceSevenDayPanel, window_YueKa,
                // Window_VipDescription and Window_Activites; only the first matching branch runs,
                // and the key-gated branches use keys of the form Prefix_<role id>_<yyyyMMdd> from
                // the local clock.
                if (Window_FirstLoginReward.getCanOpenBeginnersGuide())
                {
                    Window_FirstLoginReward.show();
                    isPushing = true;
                    pushNum++;
                }
                else if (SysTime.Date > Window_SignInPanel.lastSign.Date)
                {
                    Window_SignInPanel.Show();
                    isPushing = true;
                    pushNum++;
                }
                else if (Window_NoviceSevenDayPanel.isOpen && !LocalStorage.HasKey(key7Day))
                {
                    LocalStorage.SetInt(key7Day, 1);
                    Window_NoviceSevenDayPanel.Show();
                    isPushing = true;
                    pushNum++;
                }
                else if (window_YueKa.isOverdue && !LocalStorage.HasKey(keyYueKa))
                {
                    LocalStorage.SetInt(keyYueKa, 1);
                    window_YueKa.Show();
                    isPushing = true;
                    pushNum++;
                }
                else if (!LocalStorage.HasKey(keyVip))
                {
                    LocalStorage.SetInt(keyVip, 1);
                    Window_VipDescription.show();
                    isPushing = true;
                    pushNum++;
                }
                else if (!LocalStorage.HasKey(activiteString))
                {
                    LocalStorage.SetInt(activiteString, 1);
                    // The activities key is written and the push counted even when there is no
                    // activity config, so this branch can take the single slot without opening a
                    // window.
                    if ( Singleton<ActivityBaseModel>.Instance.GetDicConfig().Count > 0)
                    {
                        Window_Activites.Show();
                    }
                    isPushing = true;
                    pushNum++;
                }

                // Runs after the chain whichever branch was taken, sending the daily free-gold
                // request at most once per role per local date.
                string bandingGoldString = "UserVIPDayFreeGold_" + UserInfo.Role.Id + "_" + System.DateTime.Now.ToString("yyyyMMdd");

                if (!LocalStorage.HasKey(bandingGoldString))
                {
                    LocalStorage.SetInt(bandingGoldString, 1);
                    PackSender.Send_CMD_VIP_DAYFREEGOLD_REQ();
                }

                // Shown on every pass through the gate, including passes where no branch in the
                // chain matched and pushNum stayed unchanged.
                Window_TomorrowReward.show();
            }
        }

    }
}
