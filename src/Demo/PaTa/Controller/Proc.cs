/*
 * Routes the PaTa game's server responses to handler methods and turns each one into model
 * updates, scene changes or dialogs. Init fills the inherited ProcMap, which maps command numbers
 * to handlers. Handle looks up each package's secondary command in that map and passes on the raw
 * content bytes. Entering a game is a chain: a successful server selection sends the enter-table
 * request, and a successful enter-table reply loads the SmallGame scene. Handlers share state
 * through the PaTaGameModel and PaTaConfigModel singletons and drive the view through Director and
 * the panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Buyu.View;

using Demo.PaTa.Model;
using Demo.PaTa.Network;
using Demo.PaTa.View;

namespace Demo.PaTa.Controller
{
    public class Proc : ProcSmallGame
    {

        /// <summary>
        /// Shared instance, created by GetOne on first use; Init must run on it before Handle can
        /// dispatch anything.
        /// </summary>
        public static Proc instance = null;

        public Proc()
        {

        }

        static public Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }

        public void Init()
        {
            // Clearing first means the map holds exactly the handlers registered below, whatever
            // was in it before.
            ProcMap.Clear();
            AddProcMethods();
        }

        public override void Handle(NetPackage np)
        {
            uint secCmd = np.GetSecCmd();

            // A package whose secondary command has no handler is dropped with no error and no
            // reply.
            if (ProcMap.ContainsKey(secCmd))
            {
                ProcMap[secCmd](np.GetContent(), np.GetContentLength());
            }
        }

        void AddProcMethods()
        {
            ProcMap[(uint)(MessageType.SELECT_GAME_SERVER_RESPONSE)] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[(uint)(MessageType.ENTER_GAME_TABLE_RESPONSE  )] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[(uint)(MessageType.LEAVE_GAME_TABLE_RESPONSE  )] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[(uint)(MessageType.LEAVE_GAME_SERVER_RESPONSE )] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[(uint)(MessageType.GET_USER_INFO_RESPONSE     )] = Proc_GET_USER_INFO_RESPONSE;

            ProcMap[(uint)(MessageType.GET_PATA_CONFIG_ARRAY_RESPONSE)] = Proc_GET_PATA_CONFIG_ARRAY_RESPONSE;

          
            ProcMap[(uint)(MessageType.START_PATA_RESPONSE)] = Proc_START_PATA_RESPONSE;
            ProcMap[(uint)(MessageType.SELECT_AWARD_RESPONSE)] = Proc_SELECT_AWARD_RESPONSE;
            ProcMap[(uint)(MessageType.GET_AWARD_RESPONSE)] = Proc_GET_AWARD_RESPONSE;

            ProcMap[(uint)(MessageType.BIBEI_RESPONSE)] = Proc_BIBEI_RESPONSE;

            ProcMap[(uint)(MessageType.SELECT_DOOR_RESPONSE)] = Proc_SELECT_DOOR_RESPONSE;

            ProcMap[(uint)(MessageType.USE_ITEM_RESPONSE)] = Proc_USE_ITEM_RESPONSE;

            // This entry is keyed by a raw command number rather than by a MessageType member.
            ProcMap[500] = Proc_REPORT_USER_INFO;
        }

        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            // The waiting window closes before the result is checked, so it closes on both
            // outcomes; a failure also closes the loading window and shows the reason.
            Window_Waiting.Close();
            if (!resultResponse.isSuccessed)
            {
                Window_Loading.OnClose(0.0f, 75);
                MessageBox.ShowResultReasonCode(resultResponse, "进入游戏失败");
                return;
            }
            // Success continues the entry chain, and the reply arrives in
            // Proc_ENTER_GAME_TABLE_RESPONSE.
            Singleton<RequestSender>.Instance.Send_ENTER_GAME_TABLE_REQUEST();
        }

        private void Proc_ENTER_GAME_TABLE_RESPONSE(Byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!resultResponse.isSuccessed)
            {
                Window_Loading.OnClose(0.0f, 75);
                MessageBox.ShowResultReasonCode(resultResponse, "进入游戏失败");
                return;
            }
            // The scene loads only after both the server selection and the table entry have
            // succeeded.
            SceneManager.GetOne().LoadScene("SmallGame");
		}

        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!resultResponse.isSuccessed)
            {
                // A refused leave keeps the player at the table and only shows the reason as a
                // toast.
                MessageToast.Show(resultResponse.reason, MessageToast.speed.normal, "[73BDEE]");
                return;
            }

            // Fish objects, both models and queued tasks are cleared before the main scene loads.
            // The game type and id are then reset so nothing still points at this game.
            FishBase.ClearAll();
            Singleton<PaTaGameModel>.Instance.Clear();
            Singleton<PaTaConfigModel>.Instance.Clear();
            GlobalTaskQueue.RemoveAllTask();
            PackSender.GetUserInfo(true);
            SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Main);
            Game.GetOne().SetGameType(GameType.NULL);
            Game.GetOne().SetGameId(0);
		}

        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
        }

        private void Proc_GET_USER_INFO_RESPONSE(byte[] response, int length)
        {
            Demo.PaTa.Network.UserInfo smallGameUserInfo = (Demo.PaTa.Network.UserInfo)NetUtil.BytesToStruct(response, 0, typeof(Demo.PaTa.Network.UserInfo));
            // Sets id, gold and diamond count on the shared user through the PaTa overload of
            // SetUserInfo.
            User.Role.SetUserInfo(smallGameUserInfo);
        }

        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            // Decodes the same UserInfo layout as Proc_GET_USER_INFO_RESPONSE and applies it the
            // same way.
            Demo.PaTa.Network.UserInfo userInfo = (Demo.PaTa.Network.UserInfo)NetUtil.BytesToStruct(response, 0, typeof(Demo.PaTa.Network.UserInfo));
            User.Role.SetUserInfo(userInfo);
        }



        private void Proc_GET_PATA_CONFIG_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The reply is decoded as a run of PaTaConfigArray records and handed to the config
            // model, which indexes them by levelId.
            List<PaTaConfigArray> configArray = NetUtil.BytesToStructs<PaTaConfigArray>(response, 0, typeof(PaTaConfigArray));
            Singleton<PaTaConfigModel>.Instance.SetConfig(configArray);
        }

        private void Proc_START_PATA_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (!resultResponse.isSuccessed)
            {
                // A refused start restores lastLevel, which undoes the last SetCurrLevel call. The
                // dialog then offers goout (back to the start screen) or notEnoughCallback3 (the
                // mall).
                Singleton<PaTaGameModel>.Instance.RollbackLastLevel();

                MessageBox.Show(string.Empty, resultResponse.reason, 3, "取消", goout, null, "购买", notEnoughCallback3, null, string.Empty, 0, 1);

                return;
            }

            // A level above 1 starts play at once: the bag is refreshed, the start panel hidden,
            // any running game stopped and the current level launched. Level 1 or lower returns to
            // the main view instead.
            if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() > 1)
            {
               
                //获取背包数据
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                Director.Instance.panelStart.SetActive(false);
                Director.Instance.StopGame(false);
                Director.Instance.StartLevelGame(Singleton<PaTaGameModel>.Instance.GetCurrLevel());
            }
            else
            {
                Director.Instance.showMain();                
            }

            


        }

        private void Proc_SELECT_AWARD_RESPONSE(byte[] response, int length)
        {
            AwardItem awardItem = (AwardItem)NetUtil.BytesToStruct(response, 0, typeof(AwardItem));
            // No result check is made here: whatever the reply decodes to becomes the current
            // award before the panel shows it.
            Singleton<PaTaGameModel>.Instance.SetCurrAward(awardItem);
            AwardPanel.Instance.ShowSelectedItem();
        }

        private void Proc_GET_AWARD_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            // Only a successful claim refreshes the bag and the user info; a failed claim changes
            // nothing.
            if (resultResponse.isSuccessed)
            {
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                PackSender.GetUserInfo(true);
            }
            
        }


        private void Proc_BIBEI_RESPONSE(byte[] response, int length)
        {
            BetResponse betResponse = (BetResponse)NetUtil.BytesToStruct(response, 0, typeof(BetResponse));
            // The whole bet result, win or lose, goes to the BiBei panel for display.
            BiBeiPanel.Instance.SetResult(betResponse);
            
        }

        private void Proc_USE_ITEM_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));

            Debug.LogError(" -----------Proc_USE_ITEM_RESPONSE- " + resultResponse.isSuccessed);
            
        }

        private void Proc_SELECT_DOOR_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultResponse = (ResultResponse)NetUtil.BytesToStruct(response, 0, typeof(ResultResponse));
            if (resultResponse.isSuccessed)
            {
                // On success reasonCode carries the level to move to, not an error code, and is
                // passed to LevelUp.
                Director.Instance.LevelUp(resultResponse.reasonCode);
                Debug.LogError(" -----------Proc_SELECT_DOOR_RESPONSE  level- " + resultResponse.reasonCode);
            }
            else
            {
                // A failure shows the same two-button dialog as a refused start, but leaves the
                // level model untouched.
                MessageBox.Show(string.Empty, resultResponse.reason, 3, "取消", goout, null, "购买", notEnoughCallback3, null, string.Empty, 0, 1);
            }

        }

        /// <summary>
        /// Callback for the dialog's first button: stops the running game and returns to the start
        /// screen; the button argument is ignored.
        /// </summary>
        void goout(GameObject button)
        {
            Director.Instance.StopGame(false);
            Director.Instance.showStart();
        }

        /// <summary>
        /// Callback for the dialog's second button: opens the mall through Window_Mall.AutoShow(2).
        /// </summary>
        private void notEnoughCallback3(GameObject button)
        {
            Window_Mall.AutoShow(2);
        }
    }
}
