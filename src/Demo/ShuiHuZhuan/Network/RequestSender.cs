/*
 * Turns client actions into server requests, one public method per MessageType. Each method
 * optionally fills a request object and passes it to one of the two private SendGameRequest
 * overloads, which forward it to NetUtil. One method also resets a flag on the
 * ShuiHuZhuanController singleton before sending, so this sender and that controller share state.
 */
using Demo.Common.Network;
using Demo.Lib;
using Demo.ShuiHuZhuan.View;
using UnityEngine;
using Newtonsoft.Json;
using static Demo.ShuiHuZhuan.View.ShuiHuZhuanController;

namespace Demo.ShuiHuZhuan.Network
{
    public class RequestSender
    {
        /// <summary>
        /// The enum value is cast to uint to form the command id. This overload sends a payload;
        /// the one below sends only the command.
        /// </summary>
        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
                NetUtil.SendGameRequest((uint)secCmd, msg);
        }
        private static void SendGameRequest(MessageType secCmd)
        {
                NetUtil.SendGameRequest((uint)secCmd);
        }
        static RequestSender _instance = null;
        /// <summary>
        /// Creates a single shared instance on first access and returns it on every later call.
        /// </summary>
        public static RequestSender Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RequestSender();
                }
                return _instance;
            }
        }

        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest request = new GameTableRequest();
            request.seatId = -1;
            request.tableId = -1;

            SendGameRequest(MessageType.ENTER_GAME_TABLE_REQUEST, request);
        }

        public void leaveGameFieldReq()
        {
            SendGameRequest(MessageType.LEAVE_GAME_TABLE_REQUEST);
        }

        public void Send_LEAVE_GAME_SERVER_REQUEST()
        {
            SendGameRequest(MessageType.LEAVE_GAME_SERVER_REQUEST);
        }


        public void Send_GET_XYX_USER_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_XYX_USER_INFO_REQUEST);
        }
        public void Send_START_SHZ_REQUEST(long goldNum)
        {
            // The flag is set to false before the bet request goes out.
            ShuiHuZhuanController.Instance.OnceWorkDone = false;
            UserSHZBet request = new UserSHZBet();
            request.betGold = goldNum;
            SendGameRequest(MessageType.START_SHZ_REQUEST, request);
        }

        public void Send_GAIN_GOLD_REQUEST()
        {
            SendGameRequest(MessageType.GAIN_GOLD_REQUEST);
        }


        public void Send_SHAIZI_YAZHU_REQUEST(SzTypeEnum type)
        {
            UserSHAIZIBet request = new UserSHAIZIBet();
            // The enum is sent as its underlying int value.
            request.betType =  (int)type;
            SendGameRequest(MessageType.SHAIZI_YAZHU_REQUEST, request);
        }

        public void Send_MALI_REQUEST()
        {
            SendGameRequest(MessageType.MALI_REQUEST);
        }

    }
}
