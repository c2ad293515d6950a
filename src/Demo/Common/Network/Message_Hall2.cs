using System.Runtime.InteropServices;

#region Other hall requests and pushes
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
    /// CMD_ITEM_USERSEND_REQ body: give itemNum of itemId to the player named userNick.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct itemUserSend
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string userNick;
        public int itemId;
        public int itemNum;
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
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string liuyan;
    }

    /// <summary>
    /// CMD_LOTTERY_SELCETNO_REQ body: the numbers picked for a lottery round ("1,5,9...") and
    /// the gold paid for them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewNo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string No;
        public long payGold;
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

    /// <summary>
    /// One shop item pushed by the server (CMD_SHOP_SINGLE_THINGS_REP / YUANBAO_SHOP_...).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SShopItem
    {
        public int goodsId;
        public long price;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string name;
    }

    /// <summary>
    /// One system news line (CMD_NEWS_SYSTEM).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SNewsSingleData
    {
        public int newsId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string content;
    }

    /// <summary>
    /// One mail of the old mail list.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SMailInfo
    {
        public int mailId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string title;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string content;
    }

    /// <summary>
    /// CMD_BANK_GETINFO_REP body: the gold in the bank and in the pocket.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SBankDepReq
    {
        public long bankGold;
        public long gold;
    }

    /// <summary>
    /// CMD_BANK_SAVEIN_REQ / CMD_BANK_TAKEOUT_REQ body: the gold and the bank password.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserGoldChangeReq
    {
        public long gold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string Pwd;
    }

    /// <summary>
    /// CMD_SYNCANNON_REQ / CMD_UPGRADECANNON_REQ body.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SynCannonReq
    {
        public int cannonId;
    }

    /// <summary>
    /// CMD_ASSETBUNDLEVERSIONINFO_REQ body.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct AssetBundleVersionInfoReq
    {
        public int platform;
        public int cpsId;
        public int clientVersion;
    }

    /// <summary>
    /// Phone verification body (login check, phone bind and unbind): wKey the phone number
    /// (empty when not binding), wCode the code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SVerifyPhoneReq
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string wKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string wCode;
    }
}
#endregion
