using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 锻造炮结果 (CMD_MULTIPLE1000_GOLDBUY_REP / CMD_MULTIPLE1000_CAILIAOBUY_REP). result is the new
    /// cannon multiple, 0 for a failed forge; failReward is the consolation "itemId:num|…". Size is 4
    /// + 8 + 100 + 100 = 212 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BuyMultiple1000Rep
    {
        public int result;
        public long rewardGold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string failReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// 合成请求 (CMD_ITEM_HECHENG_REQ). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct hechengInfo
    {
        public int targetItemId;        //合成目标道具
        public int targetCount;         //合成数量
    }

    /// <summary>
    /// 救济金回复 (CMD_GAME_LIFEGOLD_REP). remainTimes: -1 none left today, 0 the last one was
    /// taken, n more left; remainSec is the wait until the next one. Size is 4 + 8 + 4 + 4 = 20
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LifeGoldRep
    {
        public bool result;             //是否领取成功
        public long rewardGold;         //领取的金币
        public int remainTimes;         //剩余次数
        public int remainSec;           //距下次可领秒数
    }

    /// <summary>
    /// 兑换码 (CMD_CDKEY_REQ). Size is 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CDkey
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cdkey;
    }

    /// <summary>
    /// GM 按昵称查询玩家所在服务器 (CMD_GM_GOT_SERVERID_REQ). Size is 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GM_find_nick
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
    }

    /// <summary>
    /// GM 查询结果 (CMD_GM_GOT_SERVERID_REP). res 0 = not found or not in a game. Size is 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GM_find_nick_result
    {
        public int res;
        public uint serverid;           //所在游戏服务器ID
        public uint uid;                //玩家ID
    }

    /// <summary>
    /// GM 踢人出桌 (game-level command 112). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct KickEnterUser
    {
        public int tableId;
        public int seatId;
    }

    /// <summary>
    /// 跑马灯公告 (CMD_NOTICE). A higher level is shown first. Size is 4 + 400 = 404 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDNOTICE
    {
        public int level;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string notice;
    }

    /// <summary>
    /// 客户端提示文字 (CMD_GET_CLIENT_MSG_REP sends an array). Size is 4 + 200 = 204 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ClientMsg
    {
        public int id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string msg;
    }

    /// <summary>
    /// 使用物品回复 (CMD_ITEM_USE_REP, also the cannon multiple-up gift pushes). libaoContent is
    /// the "itemId:num|…" the gift dialog shows. Size is 4 + 4 + 8 + 100 + 40 + 200 + 100 = 456
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UseItemRep
    {
        public bool result;             //是否使用成功
        public int itemId;              //使用的道具
        public long itemNum;            //使用数量
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //提示信息
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string libaoName;        //礼包名称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string libaoContent;     //礼包内容
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string otherDescription; //其他说明
    }

    /// <summary>
    /// 提现记录 (CMD_COMMISION_GETLOG_REP sends an array). getTime is unix seconds. Size is 8 + 8 + 4
    /// = 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCommisionLog
    {
        public long money;              //提现金额(分)
        public long getTime;            //提现时间
        public int status;              //0 处理中 1 已到账
    }

    /// <summary>
    /// 活动链接推送 (CMD_ACTIVITY_URL). Size is 400 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActUrl
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string url;
    }

    /// <summary>
    /// 彩金抽奖结果 (CMD_CAIJIN_CHOUJIANG_REP). Size is 4 + 4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinResult
    {
        public bool result;
        public int prizeId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// 玩家拥有的炮台 (CMD_GET_USERCANNON_REP sends an array). limitTime is unix seconds, 0 for a
    /// permanent cannon. Size is 4 + 8 = 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCannonInfo
    {
        public int cannonId;
        public long limitTime;
    }

    /// <summary>
    /// 炮倍数解锁配置 (CMD_GET_MULTIPLECONFIG_REP sends an array, read into UserCannonBeishu).
    /// NeedCaiLiao is "itemId:num" (3 = diamonds). Size is 3×4 + 8 + 80 = 100 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CannonMultipleConfig
    {
        public int Multiple;            //倍数
        public int Pre;                 //上一档
        public int Next;                //下一档, 最高档为自己
        public long RewardGold;         //解锁奖励金币
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string NeedCaiLiao;      //解锁材料
    }
}
