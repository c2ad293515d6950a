using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Change avatar, nickname and sex (CMD_UPDATE_HEAD_PIC_NICK_REQ). Sex is "男" (male) or "女"
    /// (female). Size is 40 + 4 + 4 = 48 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChangeUserInfo_REQ
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;             //Nickname
        public uint picid;              //Avatar id
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Sex;              //Sex
    }

    /// <summary>
    /// Reply to a profile change (CMD_UPDATE_HEAD_PIC_NICK_REP): isSuccessed is an int, 1 for
    /// success. Size is 4 + 100 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BindPhone_REP
    {
        public int isSuccessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// Change nickname (CMD_UPDATE_NICK_REQ). Size is 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SUpdate_Nick
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
    }

    /// <summary>
    /// Change nickname and password (CMD_UPDATE_NICK_PSW_REQ). Size is 40 + 64 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SUpdate_Nick_PSW
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string PSW;
    }

    /// <summary>
    /// Exp level config (CMD_EXP_GETCONFIG_REP sends an array): level lvl starts at exp. Size is 2
    /// + 8 + 40 = 50 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ExpLevelConfig
    {
        public short lvl;               //Level
        public long exp;                //Exp needed
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string name;             //Level title
    }

    /// <summary>
    /// VIP level config (CMD_VIP_CONFIG_REP sends an array). needMoney is the total recharge (yuan)
    /// for the level, chargeRate the extra share given on recharge (0.1 = +10%). Size is 4 + 4 + 4
    /// + 200 = 212 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct VipConfig
    {
        public int vipLevel;            //VIP level
        public int needMoney;           //Recharge needed
        public float chargeRate;        //Extra share given on recharge
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string vipPresents;      //VIP gift pack "itemId:num|…"
    }

    /// <summary>
    /// User level-up push (CMD_EXP_LEVELUP). Size is 4 + 200 = 204 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserLevelup
    {
        public int level;               //New level
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string items;            //Level-up reward "itemId:num|…"
    }
}
