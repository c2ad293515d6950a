using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Recharge popup switch (CMD_CHARGEPOPUP_STATUS_REP). Size is 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChargePopupConfig
    {
        public int popupStatus;         //Pop up or not, 0 no 1 yes
        public int popupMultiple;       //Cannon multiple that brings the popup
        public int popupWeixin;         //Offer WeChat pay or not, 0 no 1 yes
    }

    /// <summary>
    /// Group-buy activity time (CMD_GROUPBUY_ACTIVITY_REP), unix seconds. Size is 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyActivity
    {
        public long startTime;
        public long endTime;
    }

    /// <summary>
    /// Group-buy tier (CMD_GROUPBUY_CONFIG_LIST_REP sends an array). Size is 4 + 4 + 8 + 100 + 4 =
    /// 120 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyConfig
    {
        public int id;                  //Tier id
        public int requirPerson;        //Buyers the group needs
        public long requirYuanBao;      //Ingots the player must spend
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //Reward "itemId:num|…"
        public bool alreadyGet;         //Already claimed
    }

    /// <summary>
    /// Group-buy info (CMD_GROUPBUY_GET_BUY_INFO_REP). Size is 4 + 8 = 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyInfo
    {
        public int person;              //Buyers in the group
        public long selfBuyYuanBao;     //Ingots the player spent
    }

    /// <summary>
    /// First-recharge 7-day offer (CMD_FIRSTCHARGE_7DAYS_USERINFO_REP). remainSec -1 or 0 = over.
    /// Size is 4 + 4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FirstCharge7DayInfo
    {
        public bool showIcon;           //Show the button or not
        public int remainSec;           //Seconds left
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //Reward "itemId:num|…"
    }

    /// <summary>
    /// Treasure hunt prize (CMD_DUOBAO_PRIZECONFIG_REP sends an array). Size is 4 + 4 + 8 + 40 = 56
    /// bytes.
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
    /// Platinum treasure hunt prize (CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP sends an array). Size is 56
    /// bytes.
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
    /// Treasure hunt points ranking (CMD_DUOBAO_RANK_REP sends an array). Size is 4 + 4 + 40 + 8 =
    /// 56 bytes.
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
    /// The player's own QQ Blue Diamond info (CMD_QQ_LANZUAN_USERINFO_REP). levelGet lists the exp
    /// levels whose gift was claimed, "10|20". Size is 3×4 + 4 + 100 = 116 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QQLanZuanUserInfo
    {
        public int is_blue;
        public int blue_level;
        public int is_year_blue;
        public bool dailyGet;           //Today's gift already claimed
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string levelGet;
    }

    /// <summary>
    /// The player's own QQ Yellow Diamond info (CMD_QQ_HUANGZUAN_USERINFO_REP). Size is 116 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QQHuangZuanUserInfo
    {
        public int is_yellow;
        public int yellow_level;
        public int is_year_yellow;
        public bool dailyGet;           //Today's gift already claimed
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string levelGet;
    }

    /// <summary>
    /// Another player's QQ Blue Diamond info (CMD_QQ_LANZUAN_OTHER_USERINFO_REP). Size is 16 bytes.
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
    /// Another player's QQ Yellow Diamond info (CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP). Size is 16
    /// bytes.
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
    /// YY lobby reward config (CMD_YY_REWARD_CONFIG_REP sends an array). rewardType is a
    /// YYLobbyType value, requir the level or multiple it needs. Size is 4 + 4 + 100 = 108 bytes.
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
    /// YY user info (CMD_YY_USERINFO_REP). multipleGet and yyLevelGet list the claimed requir
    /// values, "100|200". Size is 4 + 4 + 4 + 100 + 100 = 212 bytes.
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
    /// Push of a VIP level-up that raises the top cannon multiple (CMD_MULTIPLE_VIPUP). Size is 12
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Multiple_VipUp
    {
        public int vipLevel;            //New VIP level
        public int oldMultiple;         //Old top cannon multiple
        public int newMultiple;         //New top cannon multiple
    }

    /// <summary>
    /// Next first-recharge pack (CMD_FIRSTCHARGE_NEXT_REP): id picks the ZhiSheng display,
    /// goodsId_YuanBao the goods it sells. Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FirstChargeGoodsId
    {
        public int id;
        public int goodsId_YuanBao;
    }

    /// <summary>
    /// Other user info (CMD_USEROTHERINFO_GET_REP) and month card status
    /// (CMD_MONTHCARD_STATUS_REP). monthCardLimitTime is .NET ticks like SYSTIME. Size is 4 + 4 + 8
    /// = 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserOtherInfo
    {
        public bool monthCardOverdue;   //Month card expired (also when never bought)
        public bool monthCardRewardGet; //Today's month card reward claimed
        public long monthCardLimitTime; //Month card expiry time
    }

    /// <summary>
    /// Today's ranking (CMD_RANK_TODAY_EXP_REP and CMD_RANK_TODAY_FISH_REP send an array, best
    /// first). value is the exp gained or the fish caught today. Size is 4 + 4 + 40 + 4 + 4 + 8 =
    /// 64 bytes.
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
