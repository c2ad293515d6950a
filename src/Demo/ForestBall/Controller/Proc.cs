/*
 * Routes ForestBall network packages to handlers keyed by secondary command. Init fills the
 * inherited ProcMap with the common and core handlers, and Handle looks up each package's key and
 * passes it its content bytes. The common handlers lead from game server selection to the enter
 * table request, then to loading the SmallGame scene, and back to the main scene on leave. The
 * core handlers decode round data into structs and hand it to ForestBallController and its panels.
 * Each of those steps assumes the controller already exists when the packet arrives.
 */
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;
using Demo.ForestBall.View;
using Demo.Lib;
using System.Collections.Generic;


namespace Demo.ForestBall.Controller
{
    /// <summary>
    /// 森林舞会大厅协议处理类
    /// </summary>
    public class Proc : ProcSmallGame
    {
        /// <summary>
        /// Lazily created by GetOne; there is one shared handler table per process.
        /// </summary>
        public static Proc instance = null;
        /// 中控服务器通用协议
        public Proc()
        {
        }

        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }
        /// <summary>
        /// Clears before adding, so calling Init again rebuilds the same table without keeping
        /// stale entries. It must run before Handle, or every package is ignored.
        /// </summary>
        public void Init()
        {
            ProcMap.Clear();
            AddCommonProcMethods();
            AddCoreProcMethods();
        }

        public override void Handle(NetPackage np)
        {
            uint k = np.GetSecCmd();
            // A secondary command with no registered handler is silently dropped.
            if (ProcMap.ContainsKey(k))
            {
                ProcMap[k](np.GetContent(), np.GetContentLength());
            }
        }

        /// 保存通用返回方法
        private void AddCommonProcMethods()
        {
            ProcMap[0] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[15] = Proc_REPORT_RECOVER_GAME_SCENE;
            ProcMap[6] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[9] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[2] = Proc_LEAVE_GAME_SERVER_RESPONSE;

            ProcMap[13] = Proc_GET_XYX_USER_INFO_RESPONSE;
            ProcMap[14] = Proc_REPORT_XYX_USER_INFO;
            ProcMap[11] = Proc_REPORT_USER_INFO;
        }

        /// 保存核心返回方法
        private void AddCoreProcMethods()
        {
            ProcMap[203] = Proc_GET_INIT_GAMEDATE_REP;
            ProcMap[207] = Proc_REPORT_STRAT_BET;
            ProcMap[208] = Proc_REPORT_SEND_RESULT;
            ProcMap[209] = Proc_REPROT_COUNT_RESULT;
            ProcMap[211] = Proc_BET_RESPONSE;
            ProcMap[213] = Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE;
            ProcMap[215] = Proc_GET_GAME_PEOPLE_COUNT_RESPONSE;

            ProcMap[217] = Proc_GET_GAME_RECORD_RESPONSE;

        }

        #region CommonProc
        /// <summary>
        /// 选择GameServer返回
        /// </summary>
        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            Window_Waiting.Close();
            if (!resp.isSuccessed)
            {
                Window_Loading.OnClose();
                MessageBox.ShowResultReasonCode(resp, "进入游戏失败");
            }
            else
            {
                // Success only moves to the next request. The scene loads later, when the enter
                // table response arrives.
                RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
            }

        }

        //重连进入游戏的回调
        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Window_Waiting.Close();
            // Reconnection skips the enter table step and loads the game scene directly.
            SceneManager.GetOne().LoadScene("SmallGame", true);
        }

        /// <summary>
        /// 获取进入房间回调。
        /// </summary>
        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!resp.isSuccessed)
            {
                // On failure the loading window is closed and the reason code is shown, and the
                // scene is not loaded.
                Window_Loading.OnClose();
                MessageBox.ShowResultReasonCode(resp, "进入游戏失败");
            }
            else
            {
                SceneManager.GetOne().LoadScene("SmallGame", true);
            }
        }

        /// <summary>
        /// 返回离开游戏房间
        /// </summary>
        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!resp.isSuccessed)
            {
                // On failure only a toast is shown, but the game type and id below are still
                // reset.
                MessageToast.Show(resp.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                // Clearing the controller instance lets the next entry build a fresh one through
                // its own GetOne.
                ForestBallController.instance = null;

                PackSender.GetUserInfo(true);
                Lib.SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_SmallGame, false);
            }
            // Runs on both success and failure, so the client leaves ForestBall mode either way.
            Game.GetOne().SetGameType(GameType.NULL);
            Game.GetOne().SetGameId(0);
        }

        /// <summary>
        /// 返回离开游戏服务器。
        /// </summary>
        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
        }


        private void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)
        {
            XYXUserInfo userInfo = (XYXUserInfo)NetUtil.BytesToStruct(response, 0, typeof(XYXUserInfo));
            // Overwrites the whole local profile (id, avatar, gold, nick) before the display
            // refreshes.
            Model.User.Role.SetUserInfo(userInfo);
            ForestBallController.GetOne().RefreUserInfo();
        }

        private void Proc_REPORT_XYX_USER_INFO(byte[] response, int length)
        {
        }

        #region CoreProc
        private void Proc_GET_INIT_GAMEDATE_REP(byte[] response, int length)
        {
            // The content is decoded as a sequence of GameData records. Each record's value is
            // stored under its dateType, and a repeated dateType keeps the last value.
            List<Demo.ForestBall.Network.GameData> dataList = NetUtil.BytesToStructs<Demo.ForestBall.Network.GameData>(response, 0, typeof(Demo.ForestBall.Network.GameData));
            for (int i = 0; i < dataList.Count; i++)
            {
                ForestBallController.dicGameData[dataList[i].dateType] = dataList[i].data;
            }

            // Called after the dictionary is filled, so table entry reads the new values.
            ForestBallController.GetOne().EnterTable();
        }
        private void Proc_REPORT_STRAT_BET(byte[] response, int length)
        {
            List<Demo.ForestBall.Network.GameData> dataList = NetUtil.BytesToStructs<Demo.ForestBall.Network.GameData>(response, 0, typeof(Demo.ForestBall.Network.GameData));
            for (int i = 0; i < dataList.Count; i++)
            {
                ForestBallController.dicGameData[dataList[i].dateType] = dataList[i].data;
            }
            // The same store-then-act order as the initial data, so StartBet sees this round's
            // values.
            ForestBallController.GetOne().StartBet();
        }
        private void Proc_REPORT_SEND_RESULT(byte[] response, int length)
        {
            List<Demo.ForestBall.Network.GameResult> dataList = NetUtil.BytesToStructs<Demo.ForestBall.Network.GameResult>(response, 0, typeof(Demo.ForestBall.Network.GameResult));
            // The results must be stored before the rotation starts, because the rotation is
            // driven by them.
            ForestBallController.GetOne().SetResultData(dataList);
            ForestBallController.GetOne().ShowRotateByResult();
            // Runs after the rotation is started, and records the bets of the round that just
            // finished.
            ForestBallController.GetOne().betPanel.CopyThisBet();
        }

        private void Proc_REPROT_COUNT_RESULT(byte[] response, int length)
        {
            List<Demo.ForestBall.Network.GameUserResult> dataList = NetUtil.BytesToStructs<Demo.ForestBall.Network.GameUserResult>(response, 0, typeof(Demo.ForestBall.Network.GameUserResult));
            ForestBallController.GetOne().resultPanel.SetData(dataList);
            ForestBallController.GetOne().ShowResultPanel();
        }

        //返回押注结果
        private void Proc_BET_RESPONSE(byte[] response, int length)
        {
            Demo.ForestBall.Network.SLWHUserBet userBet = (Demo.ForestBall.Network.SLWHUserBet)NetUtil.BytesToStruct(response, 0, typeof(Demo.ForestBall.Network.SLWHUserBet));
            // The controller is updated first with the color, animal and amount, and then the bet
            // panel adds the whole bet record.
            ForestBallController.GetOne().OnUserBeted(userBet.colorType, userBet.animalType, userBet.betGold);
            ForestBallController.GetOne().betPanel.AddValueToThisBet(userBet);
        }

        //获取押注筹码回调
        private void Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE(byte[] response, int length)
        {
            List<Demo.ForestBall.Network.SLWHUserBet> dataList = NetUtil.BytesToStructs<Demo.ForestBall.Network.SLWHUserBet>(response, 0, typeof(Demo.ForestBall.Network.SLWHUserBet));
            ForestBallController.GetOne().betPanel.setAllBetGolds(dataList);

        }

        //获取在线人数
        private void Proc_GET_GAME_PEOPLE_COUNT_RESPONSE(byte[] response, int length)
        {
            // The entire content is read as one int.
            int num = (int)NetUtil.BytesToStruct(response, 0, typeof(int));
            ForestBallController.GetOne().funcMenuPanel.SetUserNum(num);
        }

        //返回走势记录
        private void Proc_GET_GAME_RECORD_RESPONSE(byte[] response, int length)
        {
            List<Demo.ForestBall.Network.GameResultLog> dataList = NetUtil.BytesToStructs<Demo.ForestBall.Network.GameResultLog>(response, 0, typeof(Demo.ForestBall.Network.GameResultLog));
            ForestBallController.GetOne().recordPanel.SetData(dataList);
            // The data is set first, so the record display starts from the new list.
            ForestBallController.GetOne().recordPanel.StartShowRecord();
        }
        #endregion

        //下发用户信息
        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            Demo.Common.Network.UserCommonInfo userInfo = (Demo.Common.Network.UserCommonInfo)NetUtil.BytesToStruct(response, 0, typeof(Demo.Common.Network.UserCommonInfo));
            // Reports for other users are ignored; only the local user's profile is updated.
            if (userInfo.userId == Model.User.Role.Id)
            {
                Model.User.Role.SetUserInfo(userInfo);
                ForestBallController.GetOne().RefreUserInfo();
            }
        }

        #endregion

    }
}
