/*
 * Handlers for hall-side server replies: each ProcAbs subclass overrides Handle, decodes the
 * NetPackage payload with NetUtil into a struct or a list of structs, and writes the result into
 * shared singletons such as Game, GameConfig and UserInfo, or into static UI windows. Selecting a
 * game server stores its id and type on Game before InitGameProc runs. The state reply stores a
 * server id and type the same way when one is present, then asks for that server again. The game
 * list reply sends a request for online counts. NetworkException.OnNetworkClose is a static entry
 * that chooses between the reconnect tips and a re-login box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    public class SelectGameServerSuccess : ProcAbs
    {
        public SelectGameServerSuccess()
        {
            
        }

        public override void Handle(NetPackage np)
        {
            //设置Model
            GameType_Id structGameInfo = (GameType_Id)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(GameType_Id));
            // The id and type are written to Game first, and InitGameProc runs only after both are
            // set.
            Game.GetOne().SetGameId(structGameInfo.gameId);
            Game.GetOne().SetGameType((GameType)(structGameInfo.gameType));

            InitGameProc();
            Window_Exit.playedGame = true;
        }

    }
    public class GameServerNotExsit : ProcAbs
    {
        public GameServerNotExsit()
        {

        }

        public override void Handle(NetPackage np)
        {

            // The payload is read as UTF-16 text (Encoding.Unicode), not as a struct, and the
            // whole content becomes the toast message.
            string msg = Encoding.Unicode.GetString(np.GetContent());
            Window_Waiting.Close();
            Window_Loading.OnClose(0, 75);
            MessageToast.Show(msg, MessageToast.speed.normal, "[73BDEE]");
         }
    }
    public class NetworkException : ProcAbs
    {
        public NetworkException()
        {

        }

        public override void Handle(NetPackage np)
        {
           
        }

        /// <summary>
        /// Button callback for the re-login box. Outside the scene named main, it fires the pending
        /// game-server-close callback once and clears it so it cannot fire twice. It then turns on
        /// guest auto login and finishes through Window_Exit.
        /// </summary>
        void backToLogin(GameObject go)
        {
            if(SceneManager.GetCurrentScene() != "main"){//不是在大厅的时候才触发
                if(GameServerClose.OnGameServerCloseCallback != null){
                    GameServerClose.OnGameServerCloseCallback();
                    GameServerClose.OnGameServerCloseCallback = null;
                }
            }

            Window_Guest.autoLogin = true;
            Window_Exit.OnFinish(null);
        }
        /// <summary>
        /// When reconnect tips are needed they win, and the early return also skips the web view
        /// and loading cleanup. Otherwise the box appears in any scene but main, and in main only
        /// when Window_Exit.canCancel is false.
        /// </summary>
        public static void OnNetworkClose()
        {
            //断线操作
            if (OfflineTips.needReconnect)
            {
                OfflineTips.Show();
                return;
            }

            if (SceneManager.GetCurrentScene() != "main")
            {
                // A new NetworkException is created only to supply its instance method backToLogin
                // as the button callback.
                MessageBox.Show("更新数据失败", "网络连接已关闭，请重新登录", 1, "确定", new NetworkException().backToLogin, null, "确认", null, null);
            }
            else
            {
                if(!Window_Exit.canCancel)
                    MessageBox.Show("更新数据失败", "网络连接已关闭，请重新登录", 1, "确定", new NetworkException().backToLogin, null, "确认", null, null);
            }


            //界面
            if (UniWebDemo.instance != null)
            {
                // This cleanup runs after either branch above, but not on the reconnect path.
                UniWebDemo.OnOutClose();
            }
            Window_Loading.OnClose(0, 75);
        }
    }
    public class GameList : ProcAbs
    {
        public GameList()
        {

        }

        public override void Handle(NetPackage np)
        {
            // The payload is a run of GameTypeInfo records starting at offset 0. The limits are
            // stored before the online-count request is sent.
            List<GameTypeInfo> gameTypes = NetUtil.BytesToStructs<GameTypeInfo>(np.GetContent(), 0, typeof(GameTypeInfo));
         
            GameConfig.SetGameLimit(gameTypes);
            PackSender.Send_CMD_GOT_GAMES_ONLINENUM_REQ();
        }
    }

    public class Handle_CMD_GOT_GAMES_ONLINENUM_REP : ProcAbs
    {
        public Handle_CMD_GOT_GAMES_ONLINENUM_REP()
        {

        }

        public override void Handle(NetPackage np)
        {
         
            List<OnLineUserCount> userCountList = NetUtil.BytesToStructs<OnLineUserCount>(np.GetContent(), 0, typeof(OnLineUserCount));
            DebugLog.Info("=========userCountList === " + userCountList.Count);
            HallController hallController = HallController.GetOne();
            // Counts are stored only while a HallController instance exists; otherwise the decoded
            // list is just logged and dropped.
            if (hallController != null)
            {
                GameConfig.SetGameUserCount(userCountList);
             
            }       
        }
    }
    public class Handle_CMD_GOT_NOW_GS_STATE_REP : ProcAbs
    {
        public Handle_CMD_GOT_NOW_GS_STATE_REP()
        {

        }

        public override void Handle(NetPackage np)
        {
            GSState pGsState = (GSState)NetUtil.BytesToStruct(np.GetContent(), 0, typeof(GSState));
            // Any serverid other than -1 marks a reconnect: the id and small type go onto Game and
            // the selection is sent again for that id. With -1, only the waiting and loading
            // windows are closed.
            if (pGsState.serverid != -1)
            {
                UserInfo.isChongLian = true;
                Game.GetOne().SetGameId(pGsState.serverid);
                Game.GetOne().SetGameType((GameType)pGsState.serversmalltype);
                PackSender.Send_CMD_USER_SELECTGAMEID(Game.GetOne().GetGameId());
            }
            else
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0, 75);
            }
        }
    }
}
