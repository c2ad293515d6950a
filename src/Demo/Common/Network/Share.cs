using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 分享开关 (CMD_SHARE_STATUS_REP). Size is 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ShareStatus
    {
        public bool canShare;
    }

    /// <summary>
    /// 分享配置 (CMD_SHARE_CONFIG_REP sends an array, one per share type; CMD_SHARE_REQ sends the
    /// shareType). alreadyGet tells whether today's reward is claimed. Size is 4 + 4 + 60 + 200 +
    /// 200 + 100 = 568 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ShareConfig
    {
        public int shareType;           //分享类型
        public bool alreadyGet;         //今天是否已领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string title;            //分享标题
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string content;          //分享内容
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string url;              //分享链接
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //分享奖励 "itemId:num|…"
    }

    /// <summary>
    /// 邀请数据 (CMD_INVITE_USERDETAIL_REP sends an array, one per invited player). Size is 4 + 40 +
    /// 4 + 100 = 148 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct InviteConfig
    {
        public uint userId;             //被邀请玩家ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;             //被邀请玩家昵称
        public int status;              //0 未达成 1 可领取 2 已领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //邀请奖励 "itemId:num|…"
    }
}
