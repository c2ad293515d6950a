/*
 * Declares the data shapes for network messages: credential structs, three enums of numeric
 * message codes for separate game modes, and fixed-layout records for tasks, the seven-day reward,
 * mall goods, items and purchases. The structs marked sequential with Pack=1 and Unicode charset
 * can be converted to and from flat byte blocks with the interop marshaller, so their field order
 * and sizes are the wire layout. There are no methods and no shared state; the numbers only have
 * meaning when both ends use the same declarations.
 */
using UnityEngine;
using System.Runtime.InteropServices;

#region 网络的一些结构
namespace Demo.Common.Network
{
    /// <summary>
    /// Holds credentials as managed strings with no fixed-size buffers, so unlike LoginInfo it has
    /// no fixed byte length when marshalled.
    /// </summary>
    public struct LogInfo
    {
        public string userName;
        public string password;
    }
	//登录信息
    public struct LoginInfo
    {
        /// <summary>
        /// Has no StructLayout attribute, so it uses the default sequential layout; with two ints
        /// before the byte buffers no padding arises, giving 4 + 4 + 60 + 64 = 132 bytes.
        /// </summary>
        public int LenAccount;
        public int LenPsw;
        /// <summary>
        /// ByValArray embeds the array inline as exactly SizeConst bytes rather than as a pointer,
        /// so the username occupies 60 bytes and the password 64.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] bUserName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] bPassword;
    }
    
    /// <summary>
    /// Members without explicit values count up from 0, so this list runs 0 through 21 and then
    /// jumps to 110–113; for example, ENTER_GAME_TABLE_REQUEST is 5 here but 3 in Message_DaJiang
    /// and 14 in Message_BuYu_Race, so a code must be read against the right enum.
    /// </summary>
    public enum Message_BuYu_Common
    {
        SELECT_GAME_SERVER_RESPONSE,
        LEAVE_GAME_SERVER_REQUEST,
        LEAVE_GAME_SERVER_RESPONSE,
        GET_TABLE_INFO_ARRAY_REQUEST,
        GET_TABLE_INFO_ARRAY_RESPONSE,
        ENTER_GAME_TABLE_REQUEST,
        ENTER_GAME_TABLE_RESPONSE,
        REPORT_USER_ENTER_TABLE,
        LEAVE_GAME_TABLE_REQUEST,
        LEAVE_GAME_TABLE_RESPONSE,
        REPORT_USER_LEAVE_TABLE,
        REPORT_USER_INFO,
        GET_TABLE_LOCK_STATE_ARRAY_REQUEST,
        GET_TABLE_LOCK_STATE_ARRAY_RESPONSE,
        REPORT_TABLE_LOCK_STATE_ARRAY,
        SEND_TABLE_START_LOCK_REQUEST,
        SEND_TABLE_START_LOCK_RESPONSE,
        CREATE_TABLE_PASSWORD_REQUEST,
        CREATE_TABLE_PASSWORD_RESPONSE,
        ENTER_GAME_TABLE_WITH_PASS_REQUEST,
        ENTER_GAME_TABLE_WITH_PASS_RESPONSE,
        REPORT_USER_ENTER_WITH_PASS_TABLE,
        /// <summary>
        /// The explicit 110 restarts numbering; the following entries are also fixed explicitly and
        /// match the same four codes in Message_DaJiang.
        /// </summary>
        SELECT_USER_TABLE_ALLUSERS_ARRAY=110,
        SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE = 111,
        GM_KICK_ENTER_GAME_REQUEST = 112,//踢用户出桌子
        GM_KICK_ENTER_GAME_RESPONSE =113,
    };

    /// <summary>
    /// Values 0–2 and 110–113 match Message_BuYu_Common, but 3–9 differ, because that enum inserts
    /// table-info requests at 3.
    /// </summary>
    public enum Message_DaJiang
    {
        SELECT_GAME_SERVER_RESPONSE = 0, //!< 选择游戏服务器
        LEAVE_GAME_SERVER_REQUEST = 1, //!< 离开游戏服务器请求
        LEAVE_GAME_SERVER_RESPONSE = 2, //!< 离开游戏服务器请求回复
        ENTER_GAME_TABLE_REQUEST = 3, //!< 进入游戏桌子请求
        ENTER_GAME_TABLE_RESPONSE = 4, //!< 进入游戏桌子请求回复
        REPORT_USER_ENTER_TABLE = 5, //!< 报告用户进入桌子
        LEAVE_GAME_TABLE_REQUEST = 6, //!< 离开游戏桌子请求
        LEAVE_GAME_TABLE_RESPONSE = 7, //!< 离开游戏桌子请求回复
        REPORT_USER_LEAVE_TABLE = 8, //!< 报告用户离开桌子
        REPORT_USER_INFO = 9, //!< 报告用户信息
        SELECT_USER_TABLE_ALLUSERS_ARRAY = 110,// 用户请求桌子上的其他用户数据请求
        SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE = 111,// 用户请求桌子上的其他用户数据请求回复
        GM_KICK_ENTER_GAME_REQUEST = 112,//踢用户出桌子
        GM_KICK_ENTER_GAME_RESPONSE = 113,
    };

    /// <summary>
    /// Every value is explicit and contiguous from 0 to 25, so inserting a member without a value
    /// would renumber nothing, but changing one breaks agreement with the other end.
    /// </summary>
    public enum Message_BuYu_Race
    {
        //选择比赛服务器
        SELECT_GAME_SERVER_RESPONSE = 0,
        LEAVE_GAME_SERVER_REQUEST = 1,
        LEAVE_GAME_SERVER_RESPONSE = 2,
        //获取比赛信息
        GET_RACE_INFO_REQUEST = 3,
        GET_RACE_INFO_RESPONSE = 4,
        //获取比赛的奖励
        GET_RACE_REWARD_ARRAY_REQUEST = 5,
        GET_RACE_REWARD_ARRAY_RESPONSE = 6,
        //当前报名人数
        REPORT_CUR_RACE_PEOPLE_NUM = 7,
        //报名比赛
        SIGNUP_RACE_REQUEST = 8,
        SIGNUP_RACE_RESPONSE = 9,
        //退出比赛
        QUIT_RACE_REQUEST = 10,
        QUIT_RACE_RESPONSE = 11,
        //报名开始通知
        REPORT_USER_RACE_START = 12,
        //报名截止
        REPORT_USER_RACE_END = 13,
        //进入游戏
        ENTER_GAME_TABLE_REQUEST = 14,
        ENTER_GAME_TABLE_RESPONSE = 15,
        REPORT_USER_ENTER_TABLE = 16,
        //离开表
        LEAVE_GAME_TABLE_REQUEST = 17,
        LEAVE_GAME_TABLE_RESPONSE = 18,
        REPORT_USER_LEAVE_TABLE = 19,
        //离开比赛的时间请求
        GET_RACE_LEAVE_TIME_REQUEST = 20,
        GET_RACE_LEAVE_TIME_RESPONSE = 21,
        //获得排名榜
        GET_RACE_RANK_ARRAY_REQUEST = 22,
        GET_RACE_RANK_ARRAY_RESPONSE = 23,
        //比赛结果
        REPORT_RACE_RESULT = 24,
        //同一桌内其它玩家信息
        REPORT_USER_INFO = 25,
    };

    public struct GSState
    {
        public int serverid;
        public int serversmalltype;
    }

	public struct GameTableRequest
	{
		public int tableId;                                                 //桌子ID
		public int seatId;  
	}

    /// <summary>
    /// With Pack=1 and Unicode, each ByValTStr of SizeConst 10 takes 20 bytes and keeps at most 9
    /// characters plus a terminator; the whole record is 5 × 4 + 2 × 20 = 60 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskConfig
    {
        //任务ID
        public int taskId;
        //需求数量
        public int requirNum;
        //完成数量
        public int completeNum;
        //任务类型
        public int taskType;
        //需求倍率
        public int cannonMultiple;
        //奖励配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string reward;
        //任务名称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string taskName;
    }

    /// <summary>
    /// The two longs follow four ints directly because Pack=1 adds no alignment padding; isDone has
    /// no MarshalAs, so it marshals as a 4-byte Win32 BOOL, giving 16 + 16 + 4 + 2 × 100 = 236
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskListRep
    {
        //当前ID
        public int id;
        //任务类型
        public int taskType;
        //任务子ID
        public int childId;
        //图标ID
        public int iconId;
        //需求数量
        public long requestNum;
        //完成数量
        public long completeNum;
        //是否已完成
        public bool isDone;

        //奖励配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string rewardConfig;
        //任务描述
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string description;
    }

    /// <summary>
    /// Both bools marshal as 4-byte values by default, so the layout is 4 + 12 + 16 + 4 + 3 × 100 =
    /// 336 bytes; moving result after the ints would shift every following field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskReward
    {
        //是否领取成功
        public bool result;
        //任务类型
        public int taskType;
        //下一任务子ID
        public int nextChildId;
        //下一图标ID
        public int nextIconId;
        //下一任务需求数量
        public long nextRequestNum;
        //下一任务完成数量
        public long nextCompleteNum;
        //下一任务是否已完成
        public bool nextIsDone;

        //下一任务奖励配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string nextRewardConfig;
        //下一任务描述
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string nextDescription;
        //失败原因
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// Seven-day data carries reward strings only for days 2 to 7; alreadyGet holds at most 14
    /// characters and each day reward at most 29 before the marshaller truncates, for 8 + 30 + 6 ×
    /// 60 = 398 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct HappySevenDays
    {
        public int daysFromReg;  //已经注册登录几天
        public int NextSecond; // 到下一天剩余秒数
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string alreadyGet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_7;
    }

    /// <summary>
    /// Numeric fields mix int, long and float with no padding under Pack=1, totalling 80 bytes,
    /// followed by 50, 50 and 100 Unicode characters, so a title longer than 49 characters is cut
    /// when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct MallConfig
    {
        //商品ID
        public int goodsId;
        //商城类型
        public int mallType;
        //道具ID
        public int itemId;
        //道具数量
        public long itemNum;
        //额外赠送
        public float extraRate;
        //活动赠送
        public float activityRate;
        //图标ID
        public int iconId;
        //花费类型
        public int costType;
        //花费数量
        public long costNum;
        //上架时间
        public long onsaleTime;
        //限制时间
        public long limitTime;
        //最大购买数量
        public int maxBuyNum;
        //热销类型
        public int hotType;
        //排序ID
        public int sortId;
        //赠送物品ID
        public int sendItemId;
        //赠送物品数量
        public int sendItemNum;

        //物品标题
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string itemTitle;
        //物品详情
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string detail;
        //物品描述
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string description;
    }

    
    /// <summary>
    /// AllowTrade, AllowResolve and AllowHecheng each marshal as 4-byte BOOL values by default, so
    /// the layout depends on keeping them exactly where they sit between the ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ItemInfo
    {
        public int ID;                                 //事件表ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string Name;//物品的名称
        public int ImgID;//物品的图片
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string Description;//物品描述
        public int WorthGold; //物品的价格，在银行可以抵押
        public int UseType;//物品使用类型
        public int UseLimitVip; //使用物品的VIP限制
        public int LevelLimit;//物品等级限制
        public int MaxCount;//同一时间，玩家身上最大容纳的数量
        public bool AllowTrade;//允许玩家之间的交易
        public int TradeLimitVip;//VIP进行交易限制
        public int TradeCount;//一次交易的数量
        public bool AllowResolve;//能否分解
        /// <summary>
        /// Only 19 characters of the comma-separated list survive marshalling, since the last of
        /// the 20 slots holds the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string ResolveItem;//分解物品的物品，可以多个回掉逗号缺分
        public bool AllowHecheng;//能否合成
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string HechengCailiao;//合成使用的材料
        public bool AllowBuyInBag;//能否在背包中购买
        public int BuyLimitVip;//进行购买需要的VIP级别
        public int GoodsId; //在背包中购买物品，相对的在数据库中的编号
        public int BuyCount;//购买物品的数量
        public int SortID; //排序ID
        public long ExpiredTime; //过期时间
        public int FrameLevel; //头像框等级
        /// <summary>
        /// The JSON text must fit in 99 characters, or it is truncated and no longer parses as
        /// JSON.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string ExJson;//其他字段存储，json，格式例如 {"a":123,"b":456}，后面考虑其他客户端的兼容性，先每个字段都读取后合并。
    }

    /// <summary>
    /// Two ints followed by 15 + 10 + 50 + 80 Unicode characters make a 310-byte request, and the
    /// phone field keeps at most 14 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct MallBuyReq
    {
        //商品ID
        public int goodsId;
        //购买数量
        public int count;

        //合约手机号
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string phone;
        //合约姓名
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string name;
        //合约地址
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string address;
        //合约街道
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string street;
    }
}
#endregion 网络数据结构
