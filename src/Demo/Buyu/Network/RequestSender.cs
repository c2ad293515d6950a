using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Buyu.Network
{
    /// <summary>
    /// 捕鱼游戏服务器的请求. 一级命令是当前游戏ID (Game.GetGameId), 二级命令见 Message_BuYu_Game
    /// (200 以上, 各模式共用), Message_BuYu_Common / Message_BuYu_Race / Message_DanTou (200 以下,
    /// 按模式不同).
    /// </summary>
    public class RequestSender
    {
        #region 房间
        //离开游戏服务器
        public static void Send_LEAVE_GAME_SERVER_REQUEST()
        {
            NetUtil.SendGameRequest(1u);
        }

        //时间校验, 服务器回 204
        public static void Send_TIME_CHECK_REQUEST()
        {
            NetUtil.SendGameRequest<CMDSTimeCheck>((uint)Message_BuYu_Game.TIME_CHECK_REQUEST, ServerTime.NewTimeCheck());
        }

        //请求其他独立用户信息(自己的金币钻石), 服务器回 502
        public static void Send_GET_USER_COMMON_INFO_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.GET_USER_COMMON_INFO_REQUEST);
        }
        #endregion

        #region 炮台
        //更换炮台, 服务器推 210
        public static void Send_CHANGE_CANNON_REQUEST(int cannonId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNON_REQUEST, cannonId);
        }

        //炮弹倍数加一档, 服务器推 213
        public static void Send_ADD_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNONBULLET_REQUEST, 1);
        }

        //炮弹倍数减一档, 服务器推 213
        public static void Send_DEC_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNONBULLET_REQUEST, -1);
        }

        //炮弹倍数调到可用的最大档
        public static void Send_CHANGE_CANNONBULLET_MAX_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CHANGE_CANNONBULLET_MAX_REQUEST);
        }

        //炮弹倍数调到本场的最低要求
        public static void Send_CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST);
        }

        //炮弹倍数调到最小档 (领救济金后)
        public static void Send_CHANGE_CUR_MIN_CANNONBULLET_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CHANGE_CUR_MIN_CANNONBULLET_REQUEST);
        }

        //更换炮台皮肤, 服务器回 265 并推 266
        public static void Send_CHANGE_CANNON_SKIN_REQUEST(int skinId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CHANGE_CANNON_SKIN_REQUEST, skinId);
        }
        #endregion

        #region 开炮
        /// <summary>
        /// 开炮. rotation 是本地弧度, 发出去的是换算到服务器坐标系的弧度. 成功时服务器广播 216,
        /// 钱不够回 215.
        /// </summary>
        public static void Send_FIRE_REQUST(float rotation, long time, int bulletId)
        {
            CMDCFire fire = new CMDCFire();
            fire.rotation = PositionUtil.HuduTransform2Local(rotation);
            fire.time = time;
            fire.bulletId = bulletId;
            NetUtil.SendGameRequest<CMDCFire>((uint)Message_BuYu_Game.FIRE_REQUST, fire);
        }

        //自己的子弹打中了鱼
        public static void Send_FISH_COLLISION_REQUEST(int bulletId, int fishId)
        {
            CMDCFishCollision collision = new CMDCFishCollision();
            collision.bulletId = bulletId;
            collision.fishId = fishId;
            NetUtil.SendGameRequest<CMDCFishCollision>((uint)Message_BuYu_Game.CLIENT_SEND_FISH_COLLISION, collision);
        }
        #endregion

        #region 道具
        //锁定一条鱼, 服务器推 222
        public static void Send_LOCK_FISH_REQUEST(int fishId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.LOCK_FISH_REQUEST, fishId);
        }

        //解除锁定, 服务器推 224
        public static void Send_UNLOCK_FISH_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.UNLOCK_FISH_REQUEST);
        }

        //使用锁定道具 (96 锁定, 103/104 狂暴), 服务器回 228
        public static void Send_USE_LOCK_ITEM_REQUEST(int itemId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.USE_LOCK_ITEM_REQUEST, itemId);
        }

        //使用全屏冰冻道具, 服务器回 231 并推 226
        public static void Send_USE_FREEZE_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_FREEZE_ITEM_REQUEST);
        }

        //使用炸弹道具, 服务器回 234 并推 235, 239(type 1), 219
        public static void Send_USE_BOMB_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_BOMB_ITEM_REQUEST);
        }

        //使用召唤道具, 服务器回 237 并推 238
        public static void Send_USE_CALLFISH_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_CALLFISH_ITEM_REQUEST);
        }

        //准备弹头 (dantouType 0..4 对应道具 94, 99..102), 服务器回 245
        public static void Send_USE_DANTOU_ITEM_REQUEST(int dantouType)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.USE_DANTOU_ITEM_REQUEST, dantouType);
        }

        //弹头打一条鱼, 服务器回 248 并推 246, 239(type 4), 219
        public static void Send_USE_DANTOU_CATCH_FISH_REQUEST(DanTouCatchFish catchFish)
        {
            NetUtil.SendGameRequest<DanTouCatchFish>((uint)Message_BuYu_Game.USE_DANTOU_CATCH_FISH_REQUEST, catchFish);
        }

        //使用机甲兽号角, 服务器回 256 并推 257
        public static void Send_USE_CALLSRY_ITEM_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.USE_CALLSRY_ITEM_REQUEST);
        }

        //龙晶兑换 (白金弹头换龙晶), 服务器回 278
        public static void Send_EXCHANGE_LONGJING_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.EXCHANGE_LONGJING_REQUEST);
        }
        #endregion

        #region 新手 / boss
        //新手引导打死一条鱼, 服务器回 259
        public static void Send_CLIENT_KILL_FISH_REQUEST(int fishId)
        {
            NetUtil.SendGameRequest<int>((uint)Message_BuYu_Game.CLIENT_KILL_FISH_REQUEST, fishId);
        }

        //新手引导导弹打死黄金宝箱, 服务器回 276
        public static void Send_CLIENT_KILL_BOSS_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.CLIENT_KILL_BOSS_REQUEST);
        }

        //boss 剩余时间, 服务器回 280
        public static void Send_GET_BOSS_LEAVE_TIME_REQUEST()
        {
            NetUtil.SendGameRequest((uint)Message_BuYu_Game.GET_BOSS_LEAVE_TIME_REQUEST);
        }
        #endregion

        #region 比赛场 (Message_BuYu_Race)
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

        #region 对抗场 (Message_DanTou)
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

        //坐到比赛桌上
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

        //准备 / 取消准备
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
