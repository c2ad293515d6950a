using System.Runtime.InteropServices;

#region 大厅其它请求、推送的消息结构
namespace Demo.Common.Network
{
    /// <summary>
    /// One item of the bag (CMD_BAG_THINGINFO_REP): ID and count; a count of 0 removes it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SBag_SingleThing
    {
        public uint ID;
        public long Num;
    }

    /// <summary>
    /// One cannon skin of the skin config.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CannonSkinConfig
    {
        public int skinId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string skinName;
    }

    /// <summary>
    /// CMD_COMMIT_FPS body: ten frame-rate samples.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CommitFPS
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] fps;
    }

    /// <summary>
    /// CMD_COMMIT_CHECK_BUTTON body: which button (CommitButtonType) and a count or time.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CommitCheckButtonPanel
    {
        public int type;
        public long time;
    }

    /// <summary>
    /// CMD_ITEM_USERSEND_REQ body: give itemNum of itemId to the user toUserId.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct itemUserSend
    {
        public uint toUserId;
        public int itemId;
        public long itemNum;
    }

    /// <summary>
    /// A chat line (CMD_CHAT_MSG_REQ; type 0 = everyone).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDChat
    {
        public int type;
        public uint userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string context;
    }

    /// <summary>
    /// CMD_LIUYAN_REQ body: a message to customer service.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Liuyan
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string contact;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string content;
    }

    /// <summary>
    /// CMD_LOTTERY_SELCETNO_REQ body: the numbers picked for a lottery round.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewNo
    {
        public int lotteryId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public int[] no;
    }

    /// <summary>
    /// CMD_TIPS_SHOW body: a tip the server wants shown at (x, y) of the UI root, in the hall
    /// (scene 0) or in a game (scene 1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TipsPosition
    {
        public int scene;
        public int x;
        public int y;
        public int showArrow;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string content;
    }
}
#endregion
