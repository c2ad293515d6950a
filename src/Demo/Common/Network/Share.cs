using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Share switch (CMD_SHARE_STATUS_REP). Size is 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ShareStatus
    {
        public bool canShare;
    }

    /// <summary>
    /// Share config (CMD_SHARE_CONFIG_REP sends an array, one per share type; CMD_SHARE_REQ sends
    /// the shareType). Size is 4 + 60 + 200 + 200 + 100 = 564 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ShareConfig
    {
        public int shareType;           //Share type
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string title;            //Share title
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string content;          //Share content
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string url;              //Share link
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reward;           //Share reward "itemId:num|…"
    }

    /// <summary>
    /// Invite data (CMD_INVITE_USERDETAIL_REP). Size is 4 + 4 + 8 = 16 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct InviteConfig
    {
        public uint inviteCode;         //The player's own invite code
        public int invitedNum;          //Players invited
        public long rewardGold;         //Gold earned by invites
    }
}
