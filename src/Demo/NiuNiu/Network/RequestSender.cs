/*
 * Builds and sends this game's table and bet requests through one shared instance. Each public
 * method picks a MessageType and, for table entry and betting, fills a request body. It then calls
 * one of two private wrappers, which cast the type to uint and pass it on to
 * NetUtil.SendGameRequest. No state is held apart from the lazily created instance.
 */
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.NiuNiu.Network
{
    public class RequestSender
    {
        public RequestSender()
        {
        }
        


        /// <summary>
        /// Sends a command together with a message body of any type; the overload below sends the
        /// command alone.
        /// </summary>
        private void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest<T>((uint)secCmd, msg);                
        }
        private void SendGameRequest(MessageType secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }


        /// <summary>
        /// Created on the first read of Instance and returned unchanged on every later read.
        /// </summary>
        private static RequestSender _instance = null;
        public static RequestSender Instance {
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
            GameTableRequest req = new GameTableRequest();

            // Both ids are set to -1 before sending rather than left at their default of zero.
            req.seatId = -1;
            req.tableId = -1;

            SendGameRequest<GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, req);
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


        public void Send_GET_ALL_BET_GOLD_ARRAY_REQUEST()
        {
            SendGameRequest(MessageType.GET_ALL_BET_GOLD_ARRAY_REQUEST);
        }
        public void Send_GET_GAME_PEOPLE_COUNT_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_PEOPLE_COUNT_REQUEST);
        }
        public void Send_GET_GAME_RECORD_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_RECORD_REQUEST);
        }
        public void Send_BET_REQUEST(long goldNum, int siteNum)
        {
            NNUserBet req = new NNUserBet();
            // The seat number is stored in the userId field, so Send_BET_REQUEST(500, 2) sends
            // userId 2 and betGold 500.
            req.userId = siteNum;
            req.betGold = goldNum;
            SendGameRequest<NNUserBet>(MessageType.BET_REQUEST, req);
        }

    }
}
