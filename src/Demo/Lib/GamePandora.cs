/*
 * Maps an OPTION_TYPE action code to a client action: opening a window or panel, sending a refresh
 * request, entering a game, leaving the Buyu scene, logging out or closing the app. Open is one
 * static switch and keeps no state. Every action except the four refresh requests, logout,
 * close_app and open_mallYuanBao first calls UniWebDemo.OnOutClose, so any open web view is
 * dismissed before the target appears. Values not listed in the switch reach an empty default, so
 * an unknown code does nothing.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.Common.Network;

namespace Demo.Lib
{
    public class GamePandora : MonoBehaviour
    {
        /// <summary>
        /// Codes are explicit integers, so an int cast to OPTION_TYPE selects the case with that
        /// number. Renumbering a member changes which action an existing int triggers. No member
        /// has value 0, so a default-initialised OPTION_TYPE lands in the empty default case.
        /// </summary>
        public enum OPTION_TYPE
        {
            open_mall = 1,
            refresh_coin = 2,
            refresh_bag = 3,
            refresh_userMuitiple = 4,
            refresh_userOtherInfo = 5,
            close_web = 6,
            open_vip = 7,
            open_yueka = 8,
            open_shouchong = 9,
            open_kefu = 10,
            open_cdkey = 11,
            open_setting = 12,
            open_7rikuanghuan = 13,
            open_active = 14,
            open_mail = 15,
            open_bag =16,
            open_rank =17,
            open_duihuan = 18,
            open_task = 19,
            open_forgePao = 20,
            open_userInfo = 21,
            open_hecheng = 22,
            open_choujiang = 23,
            open_mallGold = 24,
            open_mallZuan=25,
            open_game1 = 26,
            open_game2 = 27,
            open_game3 = 28,
            open_game4 = 29,
            open_jingjichang = 30,
            open_1v1 = 31,
            open_jinbiRace = 32,
            open_dajiangRace = 33,
            open_mainPanel = 34,
            open_exit = 35,
            logout = 36,
            close_app = 37,
            open_mallYuanBao = 38,
            
        }

        public static void Open(OPTION_TYPE type)
        {
            switch (type)
            {
                //open_mall = 1,
                case OPTION_TYPE.open_mall:
                    {
                        // The web view is closed before either purchase path runs.
                        UniWebDemo.OnOutClose();
                        // When getsdkSP reports this SDK string, a paySign is built and handed to
                        // SdkPay.SignPay instead of opening the mall. It carries channel_type 1,
                        // the current role's Id as UserID, BuyThingsID 26 and BuyNum 1. Every
                        // other SDK opens the mall window at tab 0.
                        if (SdkConnect.SdkOthers.getsdkSP() == "qihuPC")
                         {
                            paySign sign1 = new paySign();
                            sign1.channel_type=1;
                            sign1.UserID=Demo.Common.Model.UserInfo.Role.Id;
                            sign1.BuyThingsID=26;
                            sign1.BuyNum=1;
                           
                            SdkConnect.SdkPay.SignPay(sign1);
                        }
                        else
                        {
                            Window_Mall.show(0);
                        }
                    } break;
                //refresh_coin = 2,
                case OPTION_TYPE.refresh_coin:
                    {
                        // The four refresh cases only send a network request and do not call
                        // OnOutClose, so an open web view stays visible while the data updates.
                        PackSender.GetUserInfo(true);
                    } break;
                //refresh_bag = 3,
                case OPTION_TYPE.refresh_bag:
                    {
                        PackSender.Send_CMD_GET_BAGITEM_REQ();
                    } break;
                //refresh_userMuitiple = 4,
                case OPTION_TYPE.refresh_userMuitiple:
                    {
                        PackSender.Send_CMD_GET_USERMULTIPLE_REQ();
                    } break;
                //refresh_userOtherInfo = 5,
                case OPTION_TYPE.refresh_userOtherInfo:
                    {
                        PackSender.Send_CMD_USEROTHERINFO_GET_REQ();
                    } break;
                //close_web = 6,
                case OPTION_TYPE.close_web:
                    {
                        // close_web does nothing beyond closing the web view; open_cdkey and
                        // open_7rikuanghuan below do the same and open no window.
                        UniWebDemo.OnOutClose();
                    } break;
                //open_vip = 7,
                case OPTION_TYPE.open_vip:
                    {
                        UniWebDemo.OnOutClose();
                        Window_VipDescription.show();
                    } break;
                //open_yueka = 8,
                case OPTION_TYPE.open_yueka:
                    {
                        UniWebDemo.OnOutClose();
                        window_YueKa.Show(null, -1);
                    } break;
                //open_shouchong = 9,
                case OPTION_TYPE.open_shouchong:
                    {
                        UniWebDemo.OnOutClose();
                        // The mall is reached through several entry points: open_mall uses
                        // show(0), this case uses AutoShow(2), open_mallGold uses show(2),
                        // open_mallZuan uses show(3), and open_mallYuanBao goes through
                        // buyYuanBaoPre1.
                        Window_Mall.AutoShow(2);
                    } break;
                //open_kefu = 10,
                case OPTION_TYPE.open_kefu:
                    {
                        UniWebDemo.OnOutClose();
                        Window_Help.show(1);
                    } break;
                //open_cdkey = 11,
                case OPTION_TYPE.open_cdkey:
                    {
                        UniWebDemo.OnOutClose();
                    } break;
                //open_setting = 12,
                case OPTION_TYPE.open_setting:
                    {
                        UniWebDemo.OnOutClose();
                        Window_Setting.show();
                    } break;
                //open_7rikuanghuan = 13,
                case OPTION_TYPE.open_7rikuanghuan:
                    {
                        UniWebDemo.OnOutClose();
                    } break;
                //open_active = 14,
                case OPTION_TYPE.open_active:
                    {
                        UniWebDemo.OnOutClose();
                        Window_ActivitiesBoardPanel.Show(ActivityType.none);
                    } break;
                //open_mail = 15,
                case OPTION_TYPE.open_mail:
                    {
                        UniWebDemo.OnOutClose();
                        Window_Mail.show();
                    } break;
                //open_bag = 16,
                case OPTION_TYPE.open_bag:
                    {
                        UniWebDemo.OnOutClose();
                        Window_Bag.show();
                    } break;
                //open_rank  17,
                case OPTION_TYPE.open_rank:
                    {
                        UniWebDemo.OnOutClose();
                        Window_RankingPanel.Show(0);
                    } break;
                //open_duihuan = 18,
                case OPTION_TYPE.open_duihuan:
                    {
                        UniWebDemo.OnOutClose();
                        Window_ExchangePanel.Show();
                    } break;
                //open_task = 19,
                case OPTION_TYPE.open_task:
                    {
                        UniWebDemo.OnOutClose();
                        // The task window opens only when both CurrentTask and DaBaoXiangConfig
                        // hold entries. If either is empty, a message box says the 100x cannon
                        // must be unlocked to open daily tasks, with buttons labelled return and
                        // confirm.
                        if (Window_TaskData.CurrentTask.Count > 0 && Window_TaskData.DaBaoXiangConfig.Count > 0)
                        {
                            Window_Task.show();
                        }
                        else
                        {
                            MessageBox.Show("提示", "解锁100倍炮开启日常任务", 1, "返回", null, null, "确认", null, null, string.Empty, 0, 0);
                        }
                    } break;
                //open_forgePao = 20,
                case OPTION_TYPE.open_forgePao:
                    {
                        UniWebDemo.OnOutClose();

                        Window_ForgePao.show();
                    } break;
                //open_userInfo = 21,
                case OPTION_TYPE.open_userInfo:
                    {
                        UniWebDemo.OnOutClose();
                        Window_UserInfo.show();
                    }break;
                //open_hecheng = 22,
                case OPTION_TYPE.open_hecheng:
                    {
                        UniWebDemo.OnOutClose();
                        Window_HeCheng.show();
                    } break;
                //open_choujiang = 23,
                case OPTION_TYPE.open_choujiang:
                    {
                        UniWebDemo.OnOutClose();
                        chouJiang.Show(1);
                    } break;
                //open_mallGold = 24,
                case OPTION_TYPE.open_mallGold:
                    {
                        UniWebDemo.OnOutClose();
                        Window_Mall.show(2);
                    } break;
                //open_mallZuan = 25,
                case OPTION_TYPE.open_mallZuan:
                    {
                        UniWebDemo.OnOutClose();
                        Window_Mall.show(3);
                    } break;

                //open_game1 = 26,
                case OPTION_TYPE.open_game1:
                    {
                        UniWebDemo.OnOutClose();
                        // Cases 26 to 29 pass game numbers 1 to 4 to GameListPanel.enterGame.
                        GameListPanel.enterGame(1);
                    } break;
                //open_game2 = 27,
                case OPTION_TYPE.open_game2:
                    {
                        UniWebDemo.OnOutClose();
                        GameListPanel.enterGame(2);
                    } break;
                //open_game3 = 28,
                case OPTION_TYPE.open_game3:
                    {
                        UniWebDemo.OnOutClose();
                        GameListPanel.enterGame(3);
                    } break;
                //open_game4 = 29,
                case OPTION_TYPE.open_game4:
                    {
                        UniWebDemo.OnOutClose();
                        GameListPanel.enterGame(4);
                    } break;
                //open_jingjichang = 30
                case OPTION_TYPE.open_jingjichang:
                    {
                        UniWebDemo.OnOutClose();
                        // Cases 30 to 33 go through panel methods on the HallController singleton
                        // instead of opening a window class directly.
                        HallController.GetOne().ShowJingJiChangPanel();
                    } break;
                //open_1v1 = 31,  
                case OPTION_TYPE.open_1v1:
                    {
                        UniWebDemo.OnOutClose();
                        HallController.GetOne().ShowPk2DanTouPanel();
                    } break;
                //open_jinbiRace = 32,
                case OPTION_TYPE.open_jinbiRace:
                    {
                        UniWebDemo.OnOutClose();
                        HallController.GetOne().ShowJJCTypePanel();
                    } break;
                //open_dajiangRace = 33,
                case OPTION_TYPE.open_dajiangRace:
                    {
                        UniWebDemo.OnOutClose();
                        HallController.GetOne().ShowDaJiangPanel();
                    } break;
                //open_mainPanel = 34,
                case OPTION_TYPE.open_mainPanel:
                    {
                        UniWebDemo.OnOutClose();
                        // Inside a Buyu game session, going to the main panel means leaving the
                        // Buyu scene through MenuPanel.QuitBuYuScene; otherwise the hall's main
                        // panel is shown directly.
                        if (Main.IsBuyuGaming())
                        {
                            Demo.Buyu.View.MenuPanel.QuitBuYuScene(null);
                        }
                        else
                        {
                            HallController.GetOne().ShowMainPanel();
                        }
                    } break;
                //open_exit = 35,
                case OPTION_TYPE.open_exit:
                    {
                        UniWebDemo.OnOutClose();
                        // open_exit closes the web view and then calls Window_Exit.showQuit.
                        Window_Exit.showQuit();
                    } break;
                //logout = 36,
                case OPTION_TYPE.logout:
                    {
                        // logout and close_app below act immediately, through Window_Exit.OnFinish
                        // and Main.ApplicationQuit, without closing the web view first.
                        Window_Exit.OnFinish(null);
                    } break;
                //close_app = 37,
                case OPTION_TYPE.close_app:
                    {
                        Main.ApplicationQuit(null);
                    } break;
                //open_mallYuanBao = 38,
                case OPTION_TYPE.open_mallYuanBao:
                    {
                        // open_mallYuanBao does not close the web view before calling
                        // buyYuanBaoPre1.
                        Window_Mall.buyYuanBaoPre1(null);
                    } break;
                // Reached by any int cast to OPTION_TYPE outside 1 to 38, including 0; it does
                // nothing.
                default:
                    {

                    } break;
            }
        }

    }
}
