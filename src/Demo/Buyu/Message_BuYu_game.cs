/*
 * Lists the numeric message codes for the fishing game's client-server exchange, plus two structs
 * that carry player data. Codes 200 to 280 run consecutively and cover room state, cannons,
 * firing, collisions, items and bosses, while 500 to 502 cover user info. Many actions come as a
 * request code, its response code and often a REPORT_ code the server sends unprompted.
 * UserGameInfoSvr is laid out sequentially with one-byte packing and fixed-length Unicode strings,
 * so its bytes follow a fixed layout.
 */
using System;

namespace Demo.Buyu
{
    namespace Network
    {
        /// <summary>
        /// Every name carries an explicit number, so adding or reordering names never changes an
        /// existing code; giving two names the same number would make them indistinguishable as
        /// values.
        /// </summary>
        public enum Message_BuYu_Game
        {
            ///服务器主动发，用于更新房间中的玩家信息
            REPORT_GAME_ALL_USERS_ARRAY = 200,
            ///服务器主动发，上线玩家增加到战场中
            REPORT_ENTER_GAME_USER = 201,
            REPORT_CANNON_TYPE_ARRAY = 202, //炮台类型数组
            TIME_CHECK_REQUEST = 203, // 客户端发送的时间校验请求
            TIME_CHECK_RESPONSE = 204, // 服务器返回的时间校验响应
            REPORT_NEED_TIME_CHECK = 205, // 服务器推送的时间校验数据
            REPORT_CHANGE_SCENE = 206,
            REPORT_SEND_FISH = 207,         //客户端发送鱼上来时的命令
            CHANGE_CANNON_REQUEST = 208,   //更改炮台
            CHANGE_CANNON_RESPONSE = 209,
            REPORT_USER_CANNON_TYPE = 210, //主动推 用户的炮台类型
            CHANGE_CANNONBULLET_REQUEST = 211,   //更改炮弹上限
            CHANGE_CANNONBULLET_RESPONSE = 212,
            REPORT_USER_CANNONBULLET_TYPE = 213, //主动推 用户的炮弹类型
            FIRE_REQUST = 214,                //玩家开火请求
            FIRE_FAIL_RESPONSE = 215,         //玩家开火失败
            REPORT_SEND_BULLET = 216,  //主动推玩家开火
            REPORT_BULLET_COLLISION = 217,//主动推子弹碰撞结果
            REPORT_FISH_COLLISION = 218,  //主动推鱼碰撞结果
            REPORT_CATCH_FISH_GROUP = 219,//主动推鱼捕捉奖励
            REPORT_ENERGY_CANNON = 220,  //主动推蓄力结果
            LOCK_FISH_REQUEST = 221,  //玩家锁定鱼
            LOCK_FISH_RESPONSE = 222,   //锁定鱼返回
            UNLOCK_FISH_REQUEST = 223,  //解除锁定鱼
            UNLOCK_FISH_RESPONSE = 224,  //解除锁定鱼响应
            REPORT_FISH_APPEAR = 225,//主动推鱼出现
            REPORT_LOCK_SCREEN = 226,  //主动推锁定整个场景
            USE_LOCK_ITEM_REQUEST = 227,    //使用锁定冰冻道具
            USE_LOCK_ITEM_RESPONSE = 228,   //使用锁定冰冻道具返回
            REPORT_USE_LOCK_ITEM = 229,  //主动推使用冰冻道具
            USE_FREEZE_ITEM_REQUEST = 230,  //使用全局冰冻道具
            USE_FREEZE_ITEM_RESPONSE = 231,    //使用全局冰冻道具返回
            REPORT_USE_FREEZE_ITEM = 232,   //主动推全局冰冻道具
            USE_BOMB_ITEM_REQUEST = 233, //请求使用炸弹
            USE_BOMB_ITEM_RESPONSE = 234,  //使用炸弹返回
            REPORT_USE_BOMB_ITEM = 235, //主动推使用炸弹
            USE_CALLFISH_ITEM_REQUEST = 236,//使用全场奖励请求
            USE_CALLFISH_ITEM_RESPONSE = 237, //请求全场奖励响应
            REPORT_USE_CALLFISH_ITEM = 238,//主动推全场奖励
            REPORT_SKILL_CATCH_FISH_LIST = 239,//主动推技能捕獲奖励
            CHANGE_CANNONBULLET_MAX_REQUEST = 240,  //修改右侧的子弹上线
            CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST = 241,   //修改右侧炮弹的数量
            CHANGE_CUR_MIN_CANNONBULLET_REQUEST = 242, //改变左侧炮弹数量
            REPORT_RACE_OVER = 243,
            USE_DANTOU_ITEM_REQUEST = 244,  //使用胆投道具
            USE_DANTOU_ITME_RESPONSE = 245,    //使用胆投正常返回
            REPORT_USE_DANTOU_ITEM = 246,   //主动推胆投道具
            USE_DANTOU_CATCH_FISH_REQUEST = 247,  //使用胆投技能请求
            USE_DANTOU_CATCH_FISH_RESPONSE = 248  , //使用胆投捕鱼返回
            REPORT_BOSS_SHIRENYU_APPEAR = 249,   //主动推虱妖试图召唤小鱼
            REPORT_CHANGE_FISH = 250 ,//改变一条鱼的属性 比如速度，奖励等
            REPORT_JINSHIRENYU_ADDGOLD = 251, //推送金虱妖额外补助
            REPORT_BOSS_SHIRENYU_DISAPPEAR = 252, //推送虱妖消失特效
            REPORT_START_CALLSRY = 253,//发送开始召唤海妖
            REPORT_END_CALLSRY = 254,  //发送结束召唤海妖
            USE_CALLSRY_ITEM_REQUEST = 255, //使用海妖召唤道具
            USE_CALLSRY_ITEM_RESPONSE = 256,  //使用海妖召唤道具响应
            REPORT_USE_CALLSRY_ITEM = 257, //主动推使用海妖召唤道具
            CLIENT_KILL_FISH_REQUEST = 258,  //主动打死一条鱼
            CLIENT_KILL_FISH_RESPONSE = 259, //主动打死一条鱼响应
            REPORT_USER_CHOUJIANG = 260, //推送抽奖结果
            REPORT_USER_SKIN_ARRAY = 261,//主动推 用户皮肤数组
            REPORT_GAME_ALL_USERS_SKIN_ARRAY = 262,//服务器主动发，用于更新房间中的玩家皮肤信息
            REPORT_ENTER_GAME_USER_SKIN = 263 ,//服务器主动发，上线玩家增加到战场中皮肤数据
            CHANGE_CANNON_SKIN_REQUEST = 264,   //更改炮台皮肤
            CHANGE_CANNON_SKIN_RESPONSE= 265,//更改炮台皮肤响应
            REPORT_USER_CANNON_SKIN = 266,//主动推 用户的炮台皮肤类型
            REPORT_XIAO_SHIRENYU_DISAPPEAR = 267, //推送小虱妖消失特效
            CMD_XUANSHANG_MULTI_START = 268,//多鱼悬赏开始
            CMD_XUANSHANG_MULTI_END = 269, //多鱼悬赏结束
            CMD_XUANSHANG_MULTI_UPDATE = 270 ,//多鱼玄赏玩家刷新
            CLIENT_SEND_FISH_COLLISION = 271,  //客户端发送鱼碰撞返回命令
            USE_FENSHEN_ITEM_REQUEST = 272, //使用分身道具请求
            USE_FENSHEN_ITEM_RESPONSE = 273,    //使用分身道具响应
            REPORT_USE_FENSHEN_ITEM = 274,   //主动推分身道具
            CLIENT_KILL_BOSS_REQUEST = 275,  //客户端发送击杀黄金宝箱请求
            CLIENT_KILL_BOSS_RESPONSE = 276,   //客户端发送击杀黄金宝箱响应
            EXCHANGE_LONGJING_REQUEST = 277,   //请求兑换龙晶
            EXCHANGE_LONGjING_RESPONSE = 278,   //兑换龙晶响应
            GET_BOSS_LEAVE_TIME_REQUEST =279,   //客户端请求boss的存活时间
            GET_BOSS_LEAVE_TIME_RESPONSE =280,   //服务器更新存活时间响应
            /// <summary>
            /// Numbering jumps from 280 to 500, so codes 281 to 499 are unassigned here and the
            /// user-info messages form their own block.
            /// </summary>
            REPORT_USER_INFO = 500,//主动推用户信息
            GET_USER_COMMON_INFO_REQUEST = 501, //用户请求其他独立用户信息
            REPORT_USER_COMMON_INFO = 502,      //服务器返回其他用户信息
        }

        /// <summary>
        /// 更改炮台的数据
        /// </summary>
        public struct CMDSChangeCannon
        {
            /// <summary>
            /// No StructLayout attribute here, so the C# default of sequential layout applies; both
            /// fields are 4 bytes, giving 8 bytes with no padding.
            /// </summary>
            public UInt32 userId;//玩家ID
            public int cannonId;//玩家的炮台类型
        }

        /// <summary>
        /// 整个玩家的游戏数据
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode, Pack = 1)]
        public struct UserGameInfoSvr
        {
            /// <summary>
            /// With Pack = 1 no padding is inserted, so fields sit back to back in declaration
            /// order; reordering or resizing any field shifts every later offset.
            /// </summary>
            public UInt32 userId;//玩家ID
            /// <summary>
            /// ByValTStr with SizeConst 30 and CharSet.Unicode gives a fixed 30-character UTF-16
            /// buffer of 60 bytes that includes the null terminator, so at most 29 characters
            /// survive marshaling and longer text is cut off.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 30)]
            public String nick;//玩家昵称
            /// <summary>
            /// Same 60-byte fixed buffer as nick, with the same 29-character limit.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 30)]
            public String title;//玩家称号
            /// <summary>
            /// Starts at offset 124, after the 4-byte userId and the two 60-byte string buffers.
            /// </summary>
            public int fieldId;//玩家场次ID
            public int tableId;//玩家的桌子ID
            public UInt32 headImg;//玩家头像ID
            public long gold;//金币
            public long score;//玩家积分
            public int seatId;//玩家的座位ID
            public int userGameStatus;//玩家游戏状态
            /// <summary>
            /// Ends the struct at 164 bytes: 4 for userId, 60 each for nick and title, 4 for each
            /// int or UInt32 and 8 for each long, so Marshal.SizeOf gives 164.
            /// </summary>
            public int cannonId;//玩家的炮台类型
        }
    }
}
