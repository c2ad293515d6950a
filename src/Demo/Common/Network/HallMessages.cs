using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Cannon forge result (CMD_MULTIPLE1000_GOLDBUY_REP / CMD_MULTIPLE1000_CAILIAOBUY_REP). result
    /// is the new cannon multiple, 0 for a failed forge; failReward is the consolation
    /// "itemId:num|…". Size is 4 + 8 + 100 + 100 = 212 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BuyMultiple1000Rep
    {
        public int result;
        public long rewardGold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string failReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// Merge request (CMD_ITEM_HECHENG_REQ). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct hechengInfo
    {
        public int targetItemId;        //Item to merge into
        public int targetCount;         //Count to merge
    }

    /// <summary>
    /// Relief gold reply (CMD_GAME_LIFEGOLD_REP). remainTimes: -1 none left today, 0 the last one
    /// was taken, n more left; remainSec is the wait until the next one. Size is 4 + 8 + 4 + 4 = 20
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LifeGoldRep
    {
        public bool result;             //Claimed or not
        public long rewardGold;         //Gold received
        public int remainTimes;         //Times left
        public int remainSec;           //Seconds until the next claim
    }

    /// <summary>
    /// Redeem code (CMD_CDKEY_REQ). Size is 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CDkey
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cdkey;
    }

    /// <summary>
    /// GM lookup of a player's server by nickname (CMD_GM_GOT_SERVERID_REQ). Size is 40 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GM_find_nick
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;
    }

    /// <summary>
    /// GM lookup result (CMD_GM_GOT_SERVERID_REP). res 0 = not found or not in a game. Size is 12
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GM_find_nick_result
    {
        public int res;
        public uint serverid;           //Id of the player's game server
        public uint uid;                //Player id
    }

    /// <summary>
    /// GM kick of a user from a table (game-level command 112). Size is 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct KickEnterUser
    {
        public int tableId;
        public int seatId;
    }

    /// <summary>
    /// Marquee notice (CMD_NOTICE). A higher level is shown first. Size is 4 + 400 = 404 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDNOTICE
    {
        public int level;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string notice;
    }

    /// <summary>
    /// Client tip text (CMD_GET_CLIENT_MSG_REP sends an array). Size is 4 + 200 = 204 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ClientMsg
    {
        public int id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string msg;
    }

    /// <summary>
    /// Item use reply (CMD_ITEM_USE_REP, also the cannon multiple-up gift pushes). libaoContent is
    /// the "itemId:num|…" the gift dialog shows. Size is 4 + 4 + 8 + 100 + 40 + 200 + 100 = 456
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UseItemRep
    {
        public bool result;             //Used or not
        public int itemId;              //Item used
        public long itemNum;            //Count used
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;           //Message to show
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string libaoName;        //Gift pack name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string libaoContent;     //Gift pack content
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string otherDescription; //Other notes
    }

    /// <summary>
    /// Withdrawal log (CMD_COMMISION_GETLOG_REP sends an array). getTime is unix seconds. Size is 8
    /// + 8 + 4 = 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCommisionLog
    {
        public long money;              //Amount withdrawn (cents)
        public long getTime;            //Withdrawal time
        public int status;              //0 pending 1 paid out
    }

    /// <summary>
    /// Activity link push (CMD_ACTIVITY_URL). Size is 400 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActUrl
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string url;
    }

    /// <summary>
    /// Bonus-fish draw result (CMD_CAIJIN_CHOUJIANG_REP). Size is 4 + 4 + 100 = 108 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinResult
    {
        public bool result;
        public int prizeId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// Cannons the player owns (CMD_GET_USERCANNON_REP sends an array). limitTime is unix seconds,
    /// 0 for a permanent cannon. Size is 4 + 8 = 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCannonInfo
    {
        public int cannonId;
        public long limitTime;
    }

    /// <summary>
    /// Cannon multiple unlock config (CMD_GET_MULTIPLECONFIG_REP sends an array). NeedCaiLiao is
    /// "itemId:num" (3 = diamonds). Size is 3×4 + 8 + 80 = 100 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CannonMultipleConfig
    {
        public int Multiple;            //Multiple
        public int Pre;                 //Previous tier
        public int Next;                //Next tier, itself for the top tier
        public long RewardGold;         //Gold reward for unlocking
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string NeedCaiLiao;      //Unlock material
    }
}
