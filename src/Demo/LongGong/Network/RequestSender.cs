using Demo.Lib;
using Demo.Common.Network;

namespace Demo.LongGong.Network
{
    /// <summary>
    /// Sends this game's requests; the first command is the current game id (NetUtil).
    /// </summary>
    public class RequestSender
    {
        private static RequestSender _instance = null;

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

        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest<T>((uint)secCmd, msg);
        }

        private static void SendGameRequest(MessageType secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }

        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest req = new GameTableRequest();
            // Both ids are -1: the server picks the table and the seat.
            req.seatId = -1;
            req.tableId = -1;
            SendGameRequest<GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, req);
        }

        public void leaveGameFieldReq()
        {
            SendGameRequest(MessageType.LEAVE_GAME_TABLE_REQUEST);
        }

        public void Send_GET_XYX_USER_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_XYX_USER_INFO_REQUEST);
        }

        /// <summary>
        /// The server answers with REPORT_USER_COMMON_INFO (UserRunTimeInfo).
        /// </summary>
        public void Send_GET_USER_COMMON_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_USER_COMMON_INFO_REQUEST);
        }

        /// <summary>
        /// Use a skill: itemId 1..4, num times.
        /// </summary>
        public void Send_USE_SKILL_REQUEST(int itemId, int num)
        {
            LongGongItemInfo req = new LongGongItemInfo();
            req.itemId = itemId;
            req.itemCount = num;
            SendGameRequest<LongGongItemInfo>(MessageType.USE_SKILL_REQUEST, req);
        }

        /// <summary>
        /// Use missiles: the missile's item id, num of them.
        /// </summary>
        public void Send_USE_DAODAN_REQUEST(int itemId, int num)
        {
            LongGongItemInfo req = new LongGongItemInfo();
            req.itemId = itemId;
            req.itemCount = num;
            SendGameRequest<LongGongItemInfo>(MessageType.USE_DAODAN_REQUEST, req);
        }
    }
}
