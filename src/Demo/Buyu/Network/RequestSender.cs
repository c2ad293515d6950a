using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Buyu.Network
{
    /// <summary>
    /// Requests to the fishing game server. The first-level command is the current game ID
    /// (Game.GetGameId); second-level commands are in Message_BuYu_Game (200 and up, shared by all
    /// modes) and Message_BuYu_Common / Message_BuYu_Race / Message_DanTou (below 200, per mode).
    /// </summary>
    public class RequestSender
    {
        #region Room
        //leave the game server
        public static void Send_LEAVE_GAME_SERVER_REQUEST()
        {
            NetUtil.SendGameRequest(1u);
        }

        //time check, the server answers 204
        public static void Send_TIME_CHECK_REQUEST()
        {
            NetUtil.SendGameRequest<CMDSTimeCheck>((uint)Message_BuYu_Game.TIME_CHECK_REQUEST, ServerTime.NewTimeCheck());
        }

        //ask for the separate user info (own coins and diamonds), the server answers 502
        public static void Send_GET_USER_COMMON_INFO_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.GET_USER_COMMON_INFO_REQUEST);
        }
        #endregion

        #region Cannon
        //change cannon, the server pushes 210
        public static void Send_CHANGE_CANNON_REQUEST(int cannonId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNON_REQUEST, cannonId);
        }

        //bullet multiple up one step, the server pushes 213
        public static void Send_ADD_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNONBULLET_REQUEST, 1);
        }

        //bullet multiple down one step, the server pushes 213
        public static void Send_DEC_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNONBULLET_REQUEST, -1);
        }

        //bullet multiple to the highest step available
        public static void Send_CHANGE_CANNONBULLET_MAX_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CHANGE_CANNONBULLET_MAX_REQUEST);
        }

        //bullet multiple to this room's minimum
        public static void Send_CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST);
        }

        //bullet multiple to the lowest step (after taking relief coins)
        public static void Send_CHANGE_CUR_MIN_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CHANGE_CUR_MIN_CANNONBULLET_REQUEST);
        }

        //change cannon skin, the server answers 265 and pushes 266
        public static void Send_CHANGE_CANNON_SKIN_REQUEST(int skinId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNON_SKIN_REQUEST, skinId);
        }
        #endregion

        #region Fire
        /// <summary>
        /// Fire. rotation is in local radians; what is sent is converted to server coordinates. On
        /// success the server broadcasts 216, without enough coins it answers 215.
        /// </summary>
        public static void Send_FIRE_REQUST(float rotation, long time, int bulletId)
        {
            CMDCFire fire = new CMDCFire();
            fire.rotation = PositionUtil.HuduTransform2Local(rotation);
            fire.time = time;
            fire.bulletId = bulletId;
            NetUtil.SendGameRequest<CMDCFire>((uint)Message_BuYu_Game.FIRE_REQUST, fire);
        }

        //own bullet hit a fish
        public static void Send_FISH_COLLISION_REQUEST(int bulletId, int fishId)
        {
            CMDCFishCollision collision = new CMDCFishCollision();
            collision.bulletId = bulletId;
            collision.fishId = fishId;
            NetUtil.SendGameRequest<CMDCFishCollision>((uint)Message_BuYu_Game.CLIENT_SEND_FISH_COLLISION, collision);
        }
        #endregion

        #region Items
        //lock a fish, the server pushes 222
        public static void Send_LOCK_FISH_REQUEST(int fishId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.LOCK_FISH_REQUEST, fishId);
        }

        //unlock, the server pushes 224
        public static void Send_UNLOCK_FISH_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.UNLOCK_FISH_REQUEST);
        }

        //use a lock item (96 lock, 103/104 frenzy), the server answers 228
        public static void Send_USE_LOCK_ITEM_REQUEST(int itemId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.USE_LOCK_ITEM_REQUEST, itemId);
        }

        //use the full-screen freeze item, the server answers 231 and pushes 226
        public static void Send_USE_FREEZE_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_FREEZE_ITEM_REQUEST);
        }

        //use the bomb item, the server answers 234 and pushes 235, 239(type 1), 219
        public static void Send_USE_BOMB_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_BOMB_ITEM_REQUEST);
        }

        //use the summon item, the server answers 237 and pushes 238
        public static void Send_USE_CALLFISH_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_CALLFISH_ITEM_REQUEST);
        }

        //ready a warhead (dantouType 0..4 for items 94, 99..102), the server answers 245
        public static void Send_USE_DANTOU_ITEM_REQUEST(int dantouType)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.USE_DANTOU_ITEM_REQUEST, dantouType);
        }

        //warhead hits a fish, the server answers 248 and pushes 246, 239(type 4), 219
        public static void Send_USE_DANTOU_CATCH_FISH_REQUEST(DanTouCatchFish catchFish)
        {
            NetUtil.SendGameRequest<DanTouCatchFish>((uint)Message_BuYu_Game.USE_DANTOU_CATCH_FISH_REQUEST, catchFish);
        }

        //use the mecha beast horn, the server answers 256 and pushes 257
        public static void Send_USE_CALLSRY_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_CALLSRY_ITEM_REQUEST);
        }

        //dragon crystal exchange (platinum warhead for dragon crystal), the server answers 278
        public static void Send_EXCHANGE_LONGJING_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.EXCHANGE_LONGJING_REQUEST);
        }
        #endregion

        #region Newbie / boss
        //newbie guide kills a fish, the server answers 259
        public static void Send_CLIENT_KILL_FISH_REQUEST(int fishId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CLIENT_KILL_FISH_REQUEST, fishId);
        }

        //newbie guide missile kills the golden chest, the server answers 276
        public static void Send_CLIENT_KILL_BOSS_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CLIENT_KILL_BOSS_REQUEST);
        }

        //boss time left, the server answers 280
        public static void Send_GET_BOSS_LEAVE_TIME_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.GET_BOSS_LEAVE_TIME_REQUEST);
        }
        #endregion

        #region Race room (Message_BuYu_Race)
        public static void Send_GET_RACE_INFO_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.GET_RACE_INFO_REQUEST);
        }

        public static void Send_GET_RACE_REWARD_ARRAY_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.GET_RACE_REWARD_ARRAY_REQUEST);
        }

        public static void Send_SIGNUP_RACE_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.SIGNUP_RACE_REQUEST);
        }

        public static void Send_QUIT_RACE_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.QUIT_RACE_REQUEST);
        }

        public static void Send_RACE_ENTER_GAME_TABLE_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.ENTER_GAME_TABLE_REQUEST);
        }

        public static void Send_RACE_LEAVE_GAME_TABLE_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.LEAVE_GAME_TABLE_REQUEST);
        }

        public static void Send_GET_RACE_LEAVE_TIME_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.GET_RACE_LEAVE_TIME_REQUEST);
        }

        public static void Send_GET_RACE_RANK_ARRAY_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Race.GET_RACE_RANK_ARRAY_REQUEST);
        }
        #endregion

        #region Head-to-head (Message_DanTou)
        public static void Pk2Dantou_Send_GET_RACE_INFO_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_DanTou.GET_RACE_INFO_REQUEST);
        }

        public static void Pk2Dantou_Send_GET_RACE_REWARD_ARRAY_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_DanTou.GET_RACE_REWARD_ARRAY_REQUEST);
        }

        public static void Pk2Dantou_Send_GET_TABLE_INFO_ARRAY_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_DanTou.GET_TABLE_INFO_ARRAY_REQUEST);
        }

        //sit at a race table
        public static void Pk2Dantou_Send_ENTER_RACE_TABLE_REQUEST(int tableId, int seatId)
        {
            GameTableRequest request = new GameTableRequest();
            request.tableId = tableId;
            request.seatId = seatId;
            NetUtil.SendGameRequest<GameTableRequest>((uint)Message_DanTou.ENTER_RACE_TABLE_REQUEST, request);
        }

        public static void Pk2Dantou_Send_LEAVE_RACE_TABLE_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_DanTou.LEAVE_RACE_TABLE_REQUEST);
        }

        public static void Pk2Dantou_Send_LEAVE_GAME_TABLE_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_DanTou.LEAVE_GAME_TABLE_REQUEST);
        }

        //ready / cancel ready
        public static void Pk2Dantou_Send_READY_REQUEST(int status)
        {
            NetUtil.SendGameRequest<int>((uint)Message_DanTou.READY_REQUEST, status);
        }

        public static void Pk2Dantou_Send_GET_RACE_LEAVE_TIME_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_DanTou.GET_RACE_LEAVE_TIME_REQUEST);
        }

        public static void Pk2Dantou_Send_GET_RACE_RANK_ARRAY_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_DanTou.GET_RACE_RANK_ARRAY_REQUEST);
        }
        #endregion
    }
}
