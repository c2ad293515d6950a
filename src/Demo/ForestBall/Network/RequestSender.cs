/*
 * Builds and sends this game's requests through NetUtil, tagging each with a MessageType value
 * cast to uint as the second command. A lazily created instance exposes one method per request.
 * Most send the bare command with no payload; entering a table and placing a bet first fill a
 * small struct, which goes out as the message body.
 */
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.ForestBall.Network
{
    /// <summary>
    /// Sends this game's requests; the first command is the current game id (NetUtil).
    /// </summary>
    public class RequestSender
    {
        /// <summary>
        /// Created on the first read of Instance and reused after that. There is no lock, so the
        /// first read decides which object every later caller shares.
        /// </summary>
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

        /// <summary>
        /// Casts the enum to the uint second command that NetUtil takes. The generic overload also
        /// passes msg along as the request body.
        /// </summary>
        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest<T>((uint)secCmd, msg);
        }

        /// <summary>
        /// Sends the command alone, with no body. All the plain query requests below use this
        /// overload.
        /// </summary>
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

        public void Send_GET_INIT_GAMEDATE_REQ()
        {
            SendGameRequest(MessageType.GET_INIT_GAMEDATE_REQ);
        }

        /// <summary>
        /// colorType 0..2 and animalType 0..3 for an animal, colorType 9 and animalType 0..2 for
        /// banker/player/tie.
        /// </summary>
        public void Send_BET_REQUEST(int colorType, int animalType, long betGold)
        {
            // The three fields are copied exactly as given. BetPanel derives them from a spot key:
            // key 6 gives colorType 1 and animalType 2, and key 101 gives colorType 9 and
            // animalType 1.
            SLWHUserBet req = new SLWHUserBet();
            req.colorType = colorType;
            req.animalType = animalType;
            req.betGold = betGold;
            SendGameRequest<SLWHUserBet>(MessageType.BET_REQUEST, req);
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
    }
}
