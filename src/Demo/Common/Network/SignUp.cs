using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Cumulative sign-in reward config (CMD_SIGNUP_CONFIG_REP sends an array, one per step): the
    /// reward for reaching `days` sign-ins in the current cycle, claimed with
    /// CMD_SIGNUP_LEIJIREWARD_REQ(days). Size is 4 + 100 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LeiJiSignUpConfig
    {
        public int days;                //Sign-in days in total
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //Reward "itemId:num|…"
    }

    /// <summary>
    /// This month's sign-in config (CMD_SIGNUP_MONTHCONFIG_REP sends an array, one per day of the
    /// month). Size is 2×4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SignUpConfig
    {
        public int day;                 //Day of the month
        public int vipLevel;            //VIP level from which it is doubled, 0 for none
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //Reward "itemId:num|…"
    }

    /// <summary>
    /// User sign-in details (CMD_SIGNUP_USERDETAIL_REP). lastSignTime is .NET ticks like SYSTIME (0
    /// = never signed). leijiGet lists the claimed cumulative rewards by day count, "7|14". Size is
    /// 4 + 4 + 8 + 100 + 4 + 4 = 124 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SignUpDetail
    {
        public int signDays;            //Days signed in
        public bool todaySigned;        //Signed in today
        public long lastSignTime;       //Last sign-in time
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string leijiGet;         //Day counts of the claimed cumulative rewards
        public bool chargedToday;       //Recharged today
        public bool chargedLifeGold;    //Recharge relief gold claimed
    }
}
