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
    /// shareType). Size is 4 + 60 + 200 + 200 + 100 = 564 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ShareConfig
    {
        public int shareType;           //分享类型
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
    /// 邀请数据 (CMD_INVITE_USERDETAIL_REP). Size is 4 + 4 + 8 = 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct InviteConfig
    {
        public uint inviteCode;         //自己的邀请码
        public int invitedNum;          //已邀请人数
        public long rewardGold;         //邀请获得的金币
    }
}
