using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 修改头像昵称性别 (CMD_UPDATE_HEAD_PIC_NICK_REQ). Sex is "男" or "女". Size is 40 + 4 + 4 = 48
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChangeUserInfo_REQ
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;             //昵称
        public uint picid;              //头像ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Sex;              //性别
    }

    /// <summary>
    /// 修改资料回复 (CMD_UPDATE_HEAD_PIC_NICK_REP): isSuccessed is an int, 1 for success. Size is 4 +
    /// 100 = 104 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BindPhone_REP
    {
        public int isSuccessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// 修改昵称 (CMD_UPDATE_NICK_REQ). Size is 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SUpdate_Nick
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
    }

    /// <summary>
    /// 修改昵称和密码 (CMD_UPDATE_NICK_PSW_REQ). Size is 40 + 64 = 104 bytes.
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
    /// 经验等级配置 (CMD_EXP_GETCONFIG_REP sends an array): level lvl starts at exp. Size is 2 + 8 +
    /// 40 = 50 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ExpLevelConfig
    {
        public short lvl;               //等级
        public long exp;                //所需经验
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string name;             //等级称号
    }

    /// <summary>
    /// VIP等级配置 (CMD_VIP_CONFIG_REP sends an array). needMoney is the total recharge (yuan) for
    /// the level, chargeRate the extra share given on recharge (0.1 = +10%). Size is 4 + 4 + 4 + 200
    /// = 212 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct VipConfig
    {
        public int vipLevel;            //VIP等级
        public int needMoney;           //所需充值
        public float chargeRate;        //充值额外赠送比例
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string vipPresents;      //VIP礼包 "itemId:num|…"
    }

    /// <summary>
    /// 用户等级提升推送 (CMD_EXP_LEVELUP). Size is 4 + 200 = 204 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserLevelup
    {
        public int level;               //新等级
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string items;            //升级奖励 "itemId:num|…"
    }
}
