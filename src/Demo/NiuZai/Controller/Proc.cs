/*
 * Routes this game's incoming packets by second command through ProcMap to one handler each. The
 * connection flow runs as follows: a successful server select sends the table-entry request, a
 * successful table entry loads the "SmallGame" scene, and a successful leave returns to the main
 * scene and resets the game type and id. Each handler decodes the body with NetUtil and updates
 * User.Role or the NiuZaiController panels. Every controller call first checks that
 * NiuZaiController.GetOne() is non-null.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.NiuZai.Network;
using Demo.NiuZai.View;
using Demo.NiuZai.Model;

namespace Demo.NiuZai.Controller
{
    /// <summary>
    /// Lazy singleton that maps this game's second commands to handlers, like the other small
    /// games. Round reports go to the scene's NiuZaiController; they are dropped while the scene
    /// is not up yet.
    /// </summary>
    public class Proc : ProcSmallGame
    {
        /// <summary>
        /// The field is public and can be replaced from outside. GetOne creates it only when it is
        /// null.
        /// </summary>
        public static Proc instance = null;

        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }

        /// <summary>
        /// Clearing first means calling Init again rebuilds the table without stale entries.
        /// </summary>
        public void Init()
        {
            // Init must run before Handle. Until it does, ProcMap holds no entries for this game
            // and every packet is ignored.
            ProcMap.Clear();
            AddCommonProcMethods();
            AddCoreProcMethods();
        }

        public override void Handle(NetPackage np)
        {
            // A command with no handler is silently dropped.
            uint uiCommand = np.GetSecCmd();
            if (ProcMap.ContainsKey(uiCommand))
            {
                ProcMap[uiCommand](np.GetContent(), np.GetContentLength());
            }
        }

        private void AddCommonProcMethods()
        {
            ProcMap[(uint)MessageType.SELECT_GAME_SERVER_RESPONSE] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_RECOVER_GAME_SCENE] = Proc_REPORT_RECOVER_GAME_SCENE;
            ProcMap[(uint)MessageType.ENTER_GAME_TABLE_RESPONSE] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[(uint)MessageType.LEAVE_GAME_TABLE_RESPONSE] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[(uint)MessageType.LEAVE_GAME_SERVER_RESPONSE] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[(uint)MessageType.GET_XYX_USER_INFO_RESPONSE] = Proc_GET_XYX_USER_INFO_RESPONSE;
            // The push and the response share one handler because both carry the same record.
            ProcMap[(uint)MessageType.REPORT_XYX_USER_INFO] = Proc_GET_XYX_USER_INFO_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_USER_INFO] = Proc_REPORT_USER_INFO;
        }

        private void AddCoreProcMethods()
        {
            ProcMap[(uint)MessageType.REPORT_SEND_FIRST_POKER] = Proc_REPORT_SEND_FIRST_POKER;
            ProcMap[(uint)MessageType.REPORT_STRAT_BET] = Proc_REPORT_STRAT_BET;
            ProcMap[(uint)MessageType.BET_RESPONSE] = Proc_BET_RESPONSE;
            ProcMap[(uint)MessageType.GET_ALL_BET_GOLD_ARRAY_RESPONSE] = Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE;
            ProcMap[(uint)MessageType.REPROT_COUNT_RESULT] = Proc_REPROT_COUNT_RESULT;
            ProcMap[(uint)MessageType.GET_GAME_PEOPLE_COUNT_RESPONSE] = Proc_GET_GAME_PEOPLE_COUNT_RESPONSE;
            ProcMap[(uint)MessageType.GET_GAME_RECORD_RESPONSE] = Proc_GET_GAME_RECORD_RESPONSE;
        }

        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            // Failure closes the waiting and loading windows and shows the reason. Success moves
            // straight on to requesting a table, with the server choosing both the table and the
            // seat.
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!result.isSuccessed)
            {
                Common.View.Window_Waiting.Close();
                Common.View.Window_Loading.OnClose();
                Common.View.MessageBox.ShowResultReasonCode(result, "进入游戏失败");
            }
            else
            {
                Network.RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
            }
        }

        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Common.View.Window_Waiting.Close();
            // The scene is loaded first and fresh user info is requested after, so the reply can
            // reach panels once they exist.
            SceneManager.GetOne().LoadScene("SmallGame", true);
            Network.RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
        }

        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!result.isSuccessed)
            {
                Common.View.Window_Waiting.Close();
                Common.View.Window_Loading.OnClose();
                Common.View.MessageBox.ShowResultReasonCode(result, "进入游戏失败");
            }
            else
            {
                SceneManager.GetOne().LoadScene("SmallGame", true);
            }
        }

        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!result.isSuccessed)
            {
                Common.View.Window_Loading.OnClose();
                Common.View.MessageToast.Show(result.reason);
            }
            else
            {
                // The controller's static instance is cleared before the main scene loads, along
                // with a user-info refresh and a reset of the game type to NULL and the game id to
                // 0.
                NiuZaiController.instance = null;
                Common.Network.PackSender.GetUserInfo(true);
                SceneManager.GetOne().LoadMainScene(Common.View.ShowPanel.ShowPanel_SmallGame);
                Common.Model.Game.GetOne().SetGameType(Common.Model.GameType.NULL);
                Common.Model.Game.GetOne().SetGameId(0);
            }
        }

        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
        }

        /// <summary>
        /// The response and the push carry the same record and are handled the same way.
        /// </summary>
        private void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)
        {
            // The body is decoded with the XYXUserInfo layout from the ForestBall namespace.
            Demo.ForestBall.Network.XYXUserInfo result = (Demo.ForestBall.Network.XYXUserInfo)NetUtil.BytesToStruct(response, 0, typeof(Demo.ForestBall.Network.XYXUserInfo));
            User.Role.SetUserInfo(result);
            if (NiuZaiController.GetOne() != null)
            {
                NiuZaiController.GetOne().panelUserInfo.refreshUserInfo();
            }
        }

        /// <summary>
        /// Only the local player's record is applied.
        /// </summary>
        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            UserCommonInfo result = (UserCommonInfo)NetUtil.BytesToStruct(response, 0, typeof(UserCommonInfo));
            // Reports about other players are decoded and then ignored.
            if (result.userId == User.Role.Id)
            {
                User.Role.SetUserInfo(result);
                if (NiuZaiController.GetOne() != null)
                {
                    NiuZaiController.GetOne().panelUserInfo.refreshUserInfo();
                }
            }
        }

        private void Proc_REPORT_SEND_FIRST_POKER(byte[] response, int length)
        {
            DebugLog.Info("通知发牌");
            // The body is a single int, the card id passed on to the controller.
            int pokerId = (int)NetUtil.BytesToStruct(response, 0, typeof(int));
            if (NiuZaiController.GetOne() != null)
            {
                NiuZaiController.GetOne().ReportFirstPoker(pokerId);
            }
        }

        private void Proc_REPORT_STRAT_BET(byte[] response, int length)
        {
            DebugLog.Info("通知开始下注");
            if (NiuZaiController.GetOne() != null)
            {
                NiuZaiController.GetOne().ReportStartBet();
            }
        }

        /// <summary>
        /// The accepted bet: userId is the area 1..8.
        /// </summary>
        private void Proc_BET_RESPONSE(byte[] response, int length)
        {
            UserBet result = (UserBet)NetUtil.BytesToStruct(response, 0, typeof(UserBet));
            // Bets of zero or less are not passed on. Per the existing note, userId carries the
            // area here, not a user.
            if (NiuZaiController.GetOne() != null && result.betGold > 0)
            {
                NiuZaiController.GetOne().OnUserBeted(result.betGold, result.userId);
            }
        }

        private void Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The body is decoded as a run of UserBet records, one per area, and the whole list is
            // handed to the controller.
            List<UserBet> result = NetUtil.BytesToStructs<UserBet>(response, 0, typeof(UserBet));
            if (NiuZaiController.GetOne() != null)
            {
                NiuZaiController.GetOne().SetAllBetGold(result);
            }
        }

        private void Proc_REPROT_COUNT_RESULT(byte[] response, int length)
        {
            DebugLog.Info("通知结果");
            NiuzaiCountResult result = (NiuzaiCountResult)NetUtil.BytesToStruct(response, 0, typeof(NiuzaiCountResult));
            if (NiuZaiController.GetOne() != null)
            {
                NiuZaiController.GetOne().ReportCountResult(result);
            }
        }

        private void Proc_GET_GAME_PEOPLE_COUNT_RESPONSE(byte[] response, int length)
        {
            // The body is a single int, shown as the online player count.
            int result = (int)NetUtil.BytesToStruct(response, 0, typeof(int));
            if (NiuZaiController.GetOne() != null)
            {
                NiuZaiController.GetOne().panelUserInfo.setUserCount(result);
            }
        }

        /// <summary>
        /// The trend is a bare int array, oldest first.
        /// </summary>
        private void Proc_GET_GAME_RECORD_RESPONSE(byte[] response, int length)
        {
            // The list is passed on unchanged, so ordering and display are left to panelTrend.
            List<int> result = NetUtil.BytesToStructs<int>(response, 0, typeof(int));
            if (NiuZaiController.GetOne() != null)
            {
                NiuZaiController.GetOne().panelTrend.refreshTrend(result);
            }
        }
    }
}
