using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 累计签到奖励配置 (CMD_SIGNUP_CONFIG_REP sends an array, one per step): the reward for
    /// reaching `days` sign-ins in the current cycle, claimed with CMD_SIGNUP_LEIJIREWARD_REQ(days).
    /// Size is 4 + 100 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LeiJiSignUpConfig
    {
        public int days;                //累计签到天数
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //奖励 "itemId:num|…"
    }

    /// <summary>
    /// 本月签到配置 (CMD_SIGNUP_MONTHCONFIG_REP sends an array, one per day of the month). Size is
    /// 2×4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SignUpConfig
    {
        public int day;                 //几号
        public int vipLevel;            //VIP几级以上双倍, 0为无
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //奖励 "itemId:num|…"
    }

    /// <summary>
    /// 用户签到详情 (CMD_SIGNUP_USERDETAIL_REP). lastSignTime is .NET ticks like SYSTIME (0 = never
    /// signed). leijiGet lists the claimed cumulative rewards by day count, "7|14". Size is 4 + 4 +
    /// 8 + 100 + 4 + 4 = 124 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SignUpDetail
    {
        public int signDays;            //已签到天数
        public bool todaySigned;        //今天是否已签到
        public long lastSignTime;       //上次签到时间
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string leijiGet;         //已领取的累计奖励天数
        public bool chargedToday;       //今天是否充值过
        public bool chargedLifeGold;    //是否领取过充值救济金
    }
}
