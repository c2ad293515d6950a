/*
 * Shared response handling for fishing-game dispatchers. Its protected methods decode a
 * ResultResponse or a list of users from raw bytes, then drive windows, scene loading and
 * follow-up requests. Leaving a game server closes the loading UI and refreshes user info. On
 * success it may also exit the round and schedule a delayed game-type switch through coroutines
 * controlled by the autoJumpTo30 and autoJumpTo300 flags on Buyu.Controller.Proc. Selecting a game
 * server loads fish paths and sends a time check before choosing how to join a table.
 */
using Demo.Buyu.Controller;
using Demo.Buyu.Network;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.LongGong.Controller;
using Demo.NiuNiu.Controller;
using Demo.NiuZai.Controller;
using Demo.ShuiHuZhuan.Controller;
using Demo.Lib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SPG = Demo.ForestBall.Controller;
using Demo.PaTa.Controller;

namespace Demo.Common.Controller
{
    public abstract class ProcGameBuYu : ProcAbs
    {
        protected ProcGameBuYu() { }

        /// <summary>
        /// Started on Main after the user leaves a server. Only when the game type is JingDian_1
        /// does it wait one second, send game type 2 and clear autoJumpTo30. For any other type it
        /// ends at once and the flag stays set.
        /// </summary>
        private IEnumerator lateJumpTo30()
        {
            if (Model.Game.GetOne().GetGameType() == GameType.JingDian_1)
            {
                yield return new WaitForSeconds(1.0f);
                PackSender.sendGameType(2);
                Buyu.Controller.Proc.autoJumpTo30 = false;
            }
        }

        /// <summary>
        /// Follows the same pattern for autoJumpTo300, but it accepts JingDian_1 or JingDian_2 and
        /// sends game type 3.
        /// </summary>
        private IEnumerator lateJumpTo300()
        {
            if (Model.Game.GetOne().GetGameType() == GameType.JingDian_1 || Model.Game.GetOne().GetGameType() == GameType.JingDian_2)
            {
                yield return new WaitForSeconds(1.0f);
                PackSender.sendGameType(3);
                Buyu.Controller.Proc.autoJumpTo300 = false;
            }
        }

        protected void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));

            DebugLog.Info("  离开游戏服务器=============  " + result.isSuccessed);
            // Closing the windows and refreshing user info happen whether leaving succeeded or
            // not.
            Window_Waiting.Close();
            Window_Loading.OnClose(0, 75);
            PackSender.GetUserInfo(true);
            if (result.isSuccessed)
            {
                // The two flags are tested separately rather than with else-if, so each set flag
                // exits the round and starts its own coroutine.
                if (Buyu.Controller.Proc.autoJumpTo30)
                {
                    Buyu.Controller.Director.ExitRoundGame();
                    Main.GetOne().StartCoroutine(lateJumpTo30());
                }
                if (Buyu.Controller.Proc.autoJumpTo300)
                {
                    Buyu.Controller.Director.ExitRoundGame();
                    Main.GetOne().StartCoroutine(lateJumpTo300());
                }

                // For the DuiKang and Pk2DanTou types, the server-close callback is cleared before
                // the main scene loads. For the DaJiang type the code only exits the round.
                if (Model.Game.GetOne().isPlayingDuiKangType() && Main.IsBuyuGaming())
                {
                    Buyu.Controller.Director.ExitRoundGame();
                    GameServerClose.OnGameServerCloseCallback = null;
                    SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Main, false);
                }
                if (Model.Game.GetOne().isPlayingPk2DanTouType() && Main.IsBuyuGaming())
                {
                    Buyu.Controller.Director.ExitRoundGame();
                    GameServerClose.OnGameServerCloseCallback = null;
                    SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Main, false);
                }
                if (Model.Game.GetOne().isPlayingDaJiangType() && Main.IsBuyuGaming())
                {
                    Buyu.Controller.Director.ExitRoundGame();
                }
                // Unity's StartCoroutine runs a coroutine up to its first yield immediately. The
                // game-type checks in lateJumpTo30 and lateJumpTo300 therefore see the type before
                // it is reset to NULL here. Moving this reset above the StartCoroutine calls would
                // stop the delayed jump.
                Model.Game.GetOne().SetGameType(GameType.NULL);
                Model.Game.GetOne().SetGameId(0);
            }
        }

        /// <summary>
        /// Only failure is acted on: the waiting and loading windows close and the reason code is
        /// shown. Success needs no step here.
        /// </summary>
        protected void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!result.isSuccessed)
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0, 75);
                MessageBox.ShowResultReasonCode(result, string.Empty);
            }
        }

        protected void Proc_REPORT_USER_ENTER_TABLE(byte[] response, int length)
        {
        }

        /// <summary>
        /// On failure the reason code is shown, with a fallback text. Success needs no action.
        /// </summary>
        protected void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!result.isSuccessed)
            {
                MessageBox.ShowResultReasonCode(result, "离开失败");
            }
        }

        protected void Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE(byte[] response, int length)
        {
            // Decodes an array of TableUserInfo records and passes it to the GM tools window.
            List<TableUserInfo> myUsers = NetUtil.BytesToStructs<TableUserInfo>(response, 0, typeof(TableUserInfo));
            Window_GMTools.setTableInfoOfUserData(myUsers);
        }

        protected void Proc_GM_KICK_ENTER_GAME_RESPONSE(byte[] response, int length)
        {
        }

        protected void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int lengh)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            // A failure gets the same cleanup as a failed table entry, followed by an error box.
            if (!result.isSuccessed)
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0, 75);
                MessageBox.ShowResultReasonCode(result, "进入游戏失败");
            }
            else
            {
                // On every successful server selection, fish paths are loaded and a time check is
                // sent before any table request.
                Buyu.Model.FishPath.LoadPathData();
                RequestSender.Send_TIME_CHECK_REQUEST();
                // There are three ways to continue. An open GM tools window checks the user's
                // table. Game types that need a room request the table list. All other types ask
                // to enter a table with -1.
                if (Window_GMTools.GetOne() != null)
                {
                    Window_GMTools.CheckTableInfoOfUser();
                }
                else if (Game.GetOne().isNeedEnterRoom(Game.GetOne().GetGameType()))
                {
                    // The quick-start state is set only when that panel exists.
                    if (BossZhuanChangePanel.GetOne())
                    {
                        BossZhuanChangePanel.GetOne().setQuickStartStatus();
                    }
                    GameCommonRequestSender.Request_GET_TABLE_INFO_ARRAY_REQUEST();
                }
                else
                {
                    GameCommonRequestSender.Request_ENTER_GAME_TABLE_REQUEST(-1);
                }
            }
        }

        /// <summary>
        /// Runs when the local user leaves the table. The server-close callback is cleared before
        /// the main scene loads with no panel shown.
        /// </summary>
        protected void COMMON_FUNCTION_ReportUserLeaveTableSelf()
        {
            // 自己离开
            GameServerClose.OnGameServerCloseCallback = null;
            SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_None, false);
        }
    }
}
