/*
 * Sends game-server requests for one table game. Each public method matches one action to a
 * MessageType, fills a payload where the action needs one, and passes it to one of two private
 * static helpers. The helpers cast the enum to uint and hand it to NetUtil. Instance is created on
 * first access without locking, and the class holds no other state.
 */
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.NiuZai.Network
{
    public class RequestSender
    {
        private static RequestSender _instance = null;

        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            // The payload type T goes with the command; the command number is the uint value of
            // the MessageType enum.
            NetUtil.SendGameRequest<T>((uint)secCmd, msg);
        }

        private static void SendGameRequest(MessageType secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }

        public static RequestSender Instance
        {
            get
            {
                // Created on first read of Instance, then the same object is returned on every
                // later read.
                if (null == _instance)
                {
                    _instance = new RequestSender();
                }
                return _instance;
            }
        }

        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest req = new GameTableRequest();
            // Both ids are sent as -1 rather than a chosen seat or table.
            req.seatId = -1;
            req.tableId = -1;
            SendGameRequest<GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, req);
        }

        public void leaveGameFieldReq()
        {
            // Uses the payload-free overload, so only the command number is sent.
            SendGameRequest(MessageType.LEAVE_GAME_TABLE_REQUEST);
        }

        public void Send_LEAVE_GAME_SERVER_REQUEST()
        {
            SendGameRequest(MessageType.LEAVE_GAME_SERVER_REQUEST);
        }

        /// <summary>
        /// 获取玩家信息
        /// </summary>
        public void Send_GET_XYX_USER_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_XYX_USER_INFO_REQUEST);
        }

        /// <summary>
        /// 下注
        /// </summary>
        public void Send_BET_REQUEST(long goldNum, int siteNum)
        {
            UserBet req = new UserBet();
            // The seat number travels in the userId field, and neither value is range-checked
            // before sending.
            req.userId = siteNum;       //座位号
            req.betGold = goldNum;      //下注金额
            SendGameRequest<UserBet>(MessageType.BET_REQUEST, req);
        }

        /// <summary>
        /// 获取所有下注金额
        /// </summary>
        public void Send_GET_ALL_BET_GOLD_ARRAY_REQUEST()
        {
            SendGameRequest(MessageType.GET_ALL_BET_GOLD_ARRAY_REQUEST);
        }

        //获取游戏人数
        public void Send_GET_GAME_PEOPLE_COUNT_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_PEOPLE_COUNT_REQUEST);
        }

        //获取游戏记录
        public void Send_GET_GAME_RECORD_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_RECORD_REQUEST);
        }
    }
}
