using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 充值弹窗开关 (CMD_CHARGEPOPUP_STATUS_REP). Size is 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChargePopupConfig
    {
        public int popupStatus;         //是否弹出 0 否 1 是
        public int popupMultiple;       //达到多少炮倍弹出
        public int popupWeixin;         //是否弹微信支付 0 否 1 是
    }

    /// <summary>
    /// 团购活动时间 (CMD_GROUPBUY_ACTIVITY_REP), unix seconds. Size is 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyActivity
    {
        public long startTime;
        public long endTime;
    }

    /// <summary>
    /// 团购档位 (CMD_GROUPBUY_CONFIG_LIST_REP sends an array). Size is 4 + 4 + 8 + 100 + 4 = 120
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyConfig
    {
        public int id;                  //档位ID
        public int requirPerson;        //所需团购人数
        public long requirYuanBao;      //自己所需消费元宝
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //奖励 "itemId:num|…"
        public bool alreadyGet;         //是否已领取
    }

    /// <summary>
    /// 团购信息 (CMD_GROUPBUY_GET_BUY_INFO_REP). Size is 4 + 8 = 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyInfo
    {
        public int person;              //团购人数
        public long selfBuyYuanBao;     //自己消费的元宝
    }

    /// <summary>
    /// 首充特惠七天 (CMD_FIRSTCHARGE_7DAYS_USERINFO_REP). remainSec -1 or 0 = over. Size is 4 + 4 +
    /// 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FirstCharge7DayInfo
    {
        public bool showIcon;           //是否显示按钮
        public int remainSec;           //剩余秒数
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //奖励 "itemId:num|…"
    }

    /// <summary>
    /// 夺宝奖品 (CMD_DUOBAO_PRIZECONFIG_REP sends an array). Size is 4 + 4 + 8 + 40 = 56 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DuoBaoDetailConfig
    {
        public int prizeId;
        public int itemId;
        public long itemNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string prizeName;
    }

    /// <summary>
    /// 白金夺宝奖品 (CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP sends an array). Size is 56 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DuoBaoBaijinDetailConfig
    {
        public int prizeId;
        public int itemId;
        public long itemNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string prizeName;
    }

    /// <summary>
    /// 夺宝积分排行 (CMD_DUOBAO_RANK_REP sends an array). Size is 4 + 4 + 40 + 8 = 56 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DuoBaoJifenRank
    {
        public int rank;
        public uint userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
        public long jifen;
    }

    /// <summary>
    /// 自己的蓝钻信息 (CMD_QQ_LANZUAN_USERINFO_REP). levelGet lists the exp levels whose gift was
    /// claimed, "10|20". Size is 3×4 + 4 + 100 = 116 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QQLanZuanUserInfo
    {
        public int is_blue;
        public int blue_level;
        public int is_year_blue;
        public bool dailyGet;           //今天的礼包是否已领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string levelGet;
    }

    /// <summary>
    /// 自己的黄钻信息 (CMD_QQ_HUANGZUAN_USERINFO_REP). Size is 116 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QQHuangZuanUserInfo
    {
        public int is_yellow;
        public int yellow_level;
        public int is_year_yellow;
        public bool dailyGet;           //今天的礼包是否已领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string levelGet;
    }

    /// <summary>
    /// 其他玩家的蓝钻信息 (CMD_QQ_LANZUAN_OTHER_USERINFO_REP). Size is 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct OtherUserLanZuanInfo
    {
        public uint userId;
        public int is_blue;
        public int blue_level;
        public int is_year_blue;
    }

    /// <summary>
    /// 其他玩家的黄钻信息 (CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP). Size is 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct OtherUserHuangZuanInfo
    {
        public uint userId;
        public int is_yellow;
        public int yellow_level;
        public int is_year_yellow;
    }

    /// <summary>
    /// YY 大厅奖励配置 (CMD_YY_REWARD_CONFIG_REP sends an array). rewardType is a YYLobbyType value,
    /// requir the level or multiple it needs. Size is 4 + 4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct YYRewardConfig
    {
        public int rewardType;
        public int requir;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;
    }

    /// <summary>
    /// YY 个人信息 (CMD_YY_USERINFO_REP). multipleGet and yyLevelGet list the claimed requir values,
    /// "100|200". Size is 4 + 4 + 4 + 100 + 100 = 212 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct YYUserInfo
    {
        public int yyLevel;
        public bool newPlayerGet;
        public bool loginGet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string multipleGet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string yyLevelGet;
    }

    /// <summary>
    /// VIP 升级提升炮倍推送 (CMD_MULTIPLE_VIPUP). Size is 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Multiple_VipUp
    {
        public int vipLevel;            //新VIP等级
        public int oldMultiple;         //原最高炮倍
        public int newMultiple;         //新最高炮倍
    }

    /// <summary>
    /// 下一个首充礼包 (CMD_FIRSTCHARGE_NEXT_REP): id picks the ZhiSheng display, goodsId_YuanBao the
    /// goods it sells. Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FirstChargeGoodsId
    {
        public int id;
        public int goodsId_YuanBao;
    }

    /// <summary>
    /// 用户其他信息 (CMD_USEROTHERINFO_GET_REP) and 月卡状态 (CMD_MONTHCARD_STATUS_REP).
    /// monthCardLimitTime is .NET ticks like SYSTIME. Size is 4 + 4 + 8 = 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserOtherInfo
    {
        public bool monthCardOverdue;   //月卡是否过期(未购买也算过期)
        public bool monthCardRewardGet; //今天是否已领取月卡奖励
        public long monthCardLimitTime; //月卡到期时间
    }

    /// <summary>
    /// 今日排行 (CMD_RANK_TODAY_EXP_REP and CMD_RANK_TODAY_FISH_REP send an array, best first).
    /// value is the exp gained or the fish caught today. Size is 4 + 4 + 40 + 4 + 4 + 8 = 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RankToday
    {
        public int rank;
        public uint userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
        public int vipLevel;
        public int headImg;
        public long value;
    }
}
