/*
 * Routes NiuNiu network packets to handlers by their secondary command id. Init clears the shared
 * ProcMap and registers the room handlers and then the round handlers, so it must run before
 * Handle does anything. Handle passes the packet body and its length to the matching method and
 * ignores unknown commands. Each handler decodes the body with NetUtil and feeds User.Role, scene
 * loading, panels on NiuNiuController.instance, or a follow-up request. A successful server
 * selection sends the enter-table request, and a successful table entry loads the SmallGame scene.
 */
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.View;
using System.Collections.Generic;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.Controller
{
    public class Proc : ProcSmallGame
    {
        /// <summary>
        /// The singleton is created lazily on the first GetOne call and then reused. The field is
        /// public, so other code can also replace or clear it.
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
        /// Clearing first means a repeated Init rebuilds the table instead of keeping old entries.
        /// Core handlers are registered second, so for a shared key the core handler wins.
        /// </summary>
        public void Init()
        {
            ProcMap.Clear();
            AddCommonProcMethods();
            AddCoreProcMethods();
        }
        /// <summary>
        /// The content length is passed along with the buffer, but the handlers here decode from
        /// offset 0 and do not read it.
        /// </summary>
        public override void Handle(NetPackage np)
        {
            uint uiCommand = np.GetSecCmd();
            if (ProcMap.ContainsKey(uiCommand))
            {
                ProcMap[uiCommand](np.GetContent(), np.GetContentLength());
            }
        }
        private void AddCommonProcMethods()
        {
            ProcMap[(int)MessageHead.SUB_S_SELECT_GAME_SERVER_RESPONSE] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_REPORT_RECOVER_GAME_SCENE] = Proc_REPORT_RECOVER_GAME_SCENE;

            ProcMap[(int)MessageHead.SUB_S_ENTER_GAME_TABLE_RESPONSE] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_LEAVE_GAME_TABLE_RESPONSE] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_LEAVE_GAME_SERVER_RESPONSE] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_GET_XYX_USER_INFO_RESPONSE] = Proc_GET_XYX_USER_INFO_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_REPORT_XYX_USER_INFO] = Proc_REPORT_XYX_USER_INFO;
            ProcMap[(int)MessageHead.SUB_S_REPORT_USER_INFO] = Proc_REPORT_USER_INFO;
        }
        private void AddCoreProcMethods()
        {
            ProcMap[(int)MessageHead.SUB_S_REPORT_STRAT_BET] = Proc_REPORT_STRAT_BET;
            ProcMap[(int)MessageHead.SUB_S_REPORT_SEND_POKER_ARRAY] = Proc_REPORT_SEND_POKER_ARRAY;
            ProcMap[(int)MessageHead.SUB_S_REPORT_SELF_POKER_RESULT_ARRAY] = Proc_REPORT_SELF_POKER_RESULT_ARRAY;
            ProcMap[(int)MessageHead.SUB_S_REPROT_COUNT_RESULT] = Proc_REPROT_COUNT_RESULT;
            ProcMap[(int)MessageHead.SUB_S_BET_RESPONSE] = Proc_BET_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_GET_ALL_BET_GOLD_ARRAY_RESPONSE] = Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_GET_GAME_PEOPLE_COUNT_RESPONSE] = Proc_GET_GAME_PEOPLE_COUNT_RESPONSE;
            ProcMap[(int)MessageHead.SUB_S_GET_GAME_RECORD_RESPONSE] = Proc_GET_GAME_RECORD_RESPONSE;
        }

        /// <summary>
        /// A failed server selection closes the waiting and loading windows before showing the
        /// reason. On success the client requests a table, and that reply arrives as
        /// ENTER_GAME_TABLE_RESPONSE.
        /// </summary>
        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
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
                Network.RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
            }
        }
        /// <summary>
        /// Recovering a running round skips the table request: it loads the scene at once and asks
        /// for user info, which arrives through GET_XYX_USER_INFO_RESPONSE.
        /// </summary>
        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Common.View.Window_Waiting.Close();
            SceneManager.GetOne().LoadScene("SmallGame", true);
            Network.RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
        }
        /// <summary>
        /// Uses the same failure path as server selection: close both windows, then show the reason
        /// under the same title.
        /// </summary>
        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!result.isSuccessed)
            {//进入失败
                Common.View.Window_Waiting.Close();
                Common.View.Window_Loading.OnClose();
                Common.View.MessageBox.ShowResultReasonCode(result, "进入游戏失败");
            }
            else
            {//成功进入
                SceneManager.GetOne().LoadScene("SmallGame", true);
            }
        }
        /// <summary>
        /// On success the client refreshes user info, returns to the main scene on the small-game
        /// panel, and resets the game type to NULL and the game id to 0. On failure it only shows
        /// the server's reason as a toast and stays at the table.
        /// </summary>
        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse result = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!result.isSuccessed)//stand fail
            {
                Common.View.MessageToast.Show(result.reason);
            }
            else
            {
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
        /// The response and the unsolicited report below both carry XYXUserInfo and are handled the
        /// same way: the local user is overwritten and the user panel is redrawn. Both expect
        /// NiuNiuController.instance to be set.
        /// </summary>
        private void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)
        {
            XYXUserInfo result = (XYXUserInfo)NetUtil.BytesToStruct(response, 0, typeof(XYXUserInfo));
            User.Role.SetUserInfo(result);
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();
        }
        private void Proc_REPORT_XYX_USER_INFO(byte[] response, int length)
        {
            XYXUserInfo result = (XYXUserInfo)NetUtil.BytesToStruct(response, 0, typeof(XYXUserInfo));
            User.Role.SetUserInfo(result);
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();
        }
        private void Proc_REPORT_STRAT_BET(byte[] response, int length)
        {
            DebugLog.Info("通知开始下注");

            NiuNiuController.instance.showBeginBet();
        }
        private void Proc_REPORT_SEND_POKER_ARRAY(byte[] response, int length)
        {
            DebugLog.Info("通知发牌");
            // The body is decoded as a sequence of SysUserPokers structs starting at offset 0, and
            // the list is handed to the controller to start dealing.
            List<SysUserPokers> result = NetUtil.BytesToStructs<SysUserPokers>(response, 0, typeof(SysUserPokers));
            NiuNiuController.instance.showBeginSendPoker(result);
        }
        private void Proc_REPORT_SELF_POKER_RESULT_ARRAY(byte[] response, int length)
        {
            DebugLog.Info("牛牛发牌后对每个闲家的押注胜负情况");
            // The same list instance is passed to the seat panel and assigned to the gold panel.
            List<SelfBetResult> result = NetUtil.BytesToStructs<SelfBetResult>(response, 0, typeof(SelfBetResult));
            NiuNiuController.instance.sitePanelGO.setSelfResultArray(result);
            NiuNiuController.instance.goldPanelGO.SelfResultData = result;

        }
        /// <summary>
        /// The result data and the user's gold, set to result.myGold, are written before
        /// showResult. This way the result panel and the gold display are already filled in when
        /// the result is shown.
        /// </summary>
        private void Proc_REPROT_COUNT_RESULT(byte[] response, int length)
        {
            DebugLog.Info("通知结果");
            GameWinLostResult result = (GameWinLostResult)NetUtil.BytesToStruct(response, 0, typeof(GameWinLostResult));
            NiuNiuController.instance.ResultPanelGO.setData(result);
            User.Role.Gold = result.myGold;
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();

            NiuNiuController.instance.showResult();
        }
        private void Proc_BET_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("押注结果_座位");
            // The reply carries only the local user's bet, so it updates the seat panel's own-bet
            // figures.
            NNUserBet result = (NNUserBet)NetUtil.BytesToStruct(response, 0, typeof(NNUserBet));
            NiuNiuController.instance.sitePanelGO.setMyBetGolds(result);
        }
        private void Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("收到当前押注金额");
            List<SysUserBet> result = NetUtil.BytesToStructs<SysUserBet>(response, 0, typeof(SysUserBet));
            NiuNiuController.instance.sitePanelGO.setAllBetGolds(result);
        }
        private void Proc_GET_GAME_PEOPLE_COUNT_RESPONSE(byte[] response, int length)
        {
            // The body is read as a single int at offset 0, giving the current number of players
            // in the room.
            int result = (int)NetUtil.BytesToStruct(response, 0, typeof(int));
            DebugLog.Info("收到当前房间人数");
            NiuNiuController.instance.otherUIPanelGO.setUserNum(result);
        }
        private void Proc_GET_GAME_RECORD_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("收到游戏记录");
            List<GameWinLostRecord> result = NetUtil.BytesToStructs<GameWinLostRecord>(response, 0, typeof(GameWinLostRecord));
            NiuNiuController.instance.ZouShiPanelGO.setData(result);
        }
        /// <summary>
        /// Broadcast user reports are applied only when userId matches the local user's Id; reports
        /// about other players are dropped.
        /// </summary>
        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            UserCommonInfo result = (UserCommonInfo)NetUtil.BytesToStruct(response, 0, typeof(UserCommonInfo));
            if (result.userId == User.Role.Id)
            {
                User.Role.SetUserInfo(result);
                NiuNiuController.instance.otherUIPanelGO.setUserInfo();
            }
            
        }
       
    }
}
