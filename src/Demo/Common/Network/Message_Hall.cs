/*
 * Declares the fixed-size wire records for hall login, registration, session and game selection,
 * which are marshalled to and from packet bytes by their sequential layout. Pack = 1 removes all
 * padding, so each field starts right after the previous one and the byte sizes below are exact
 * sums. CharSet.Unicode makes every ByValTStr an inline UTF-16 field of SizeConst chars, 2 bytes
 * each. Field order, field types and SizeConst values are therefore the protocol itself:
 * reordering a field or changing a size shifts every later byte.
 */
using System.Runtime.InteropServices;

#region Hall login, register and game selection messages
namespace Demo.Common.Network
{
    /// <summary>
    /// Common reply: success flag, text for the player and a reason code (ResultFailedReason on
    /// a failure; some replies put a value there on success).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ResultResponse
    {
        /// <summary>
        /// A bool field is marshalled as a 4-byte value by default, so reason starts at byte 4, not
        /// byte 1.
        /// </summary>
        public bool isSuccessed;
        /// <summary>
        /// 50 chars take 100 bytes inline, which makes the whole record 4 + 100 + 4 = 108 bytes. A
        /// longer string does not fit in the field and gets truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
        public int reasonCode;
    }

    /// <summary>
    /// ResultResponse.reasonCode values the client tells apart.
    /// </summary>
    public class ResultFailedReason
    {
        /// <summary>
        /// None of these is 0; check isSuccessed first and only then compare reasonCode with these
        /// values.
        /// </summary>
        public const int ResultFailedReasonGold = 1;                 //Not enough gold
        public const int ResultFailedReasonRoomIsFull = 2;           //Room is full
        public const int ResultFailedReasonCanLever = 3;             //Cannon multiple too low
        public const int ResultFailedReasonMoreThanMaxCanlever = 4;  //Cannon multiple too high
        public const int ResultFailedReasonMoreThanMaxCoin = 5;      //Too much gold
    }

    /// <summary>
    /// The same first two fields as ResultResponse, but with an 8-byte value in place of
    /// reasonCode, so it is 4 + 100 + 8 = 112 bytes. Decoding a reply with the wrong one of the two
    /// types misreads or overruns the tail.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ResultResponseLong
    {
        public bool isSuccessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
        public long value;
    }

    /// <summary>
    /// 4 + 100 + 4 = 108 bytes, the same layout size as ResultResponse, with value in the bytes
    /// where reasonCode sits there.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ResultResponseWithInt
    {
        public bool isSuccessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
        public int value;
    }

    /// <summary>
    /// Reply with a type code (1 = success) and a text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CommonRes
    {
        /// <summary>
        /// An int comes first here rather than a bool, so the record is 4 + 100 = 104 bytes.
        /// </summary>
        public int Rep_Type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// CMD_LOGIN body. LenAccount/LenPsw count the UTF-16 chars of cAccount/cPassword.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SLoginInfo
    {
        public int LoginType;
        /// <summary>
        /// The senders are expected to fill these with the actual string lengths; the marshaler
        /// does not derive them from the string fields.
        /// </summary>
        public int LenAccount;
        public int LenPsw;
        /// <summary>
        /// Each 32-char field takes 64 bytes. The whole record is 12 + 4 × 64 + 128 + 4 + 2 + 2 =
        /// 404 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cAccount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cAndroidVer;          //Device OS version
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cPhone_model;         //Device model
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string cIMEI;                //Device id
        public int cpsID;
        /// <summary>
        /// Two-byte shorts, written back to back after cpsID because Pack = 1 leaves no padding
        /// between them.
        /// </summary>
        public short versionNo;
        public short versionNoLittle;
    }

    /// <summary>
    /// CMD_REG_USER_Request body.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRegUser
    {
        /// <summary>
        /// The record totals 600 bytes, and cParentName comes last, after the version shorts, so it
        /// must stay at the end to keep the earlier offsets.
        /// </summary>
        public int RegType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string userName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string password;
        /// <summary>
        /// A 20-char field is 40 bytes inline; cVerifyCode below is 10 chars, or 20 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string cRealName;            //Real name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string ShenFenZheng;         //ID card number
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string phoneNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string cVerifyCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cAndroidVer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cPhone_model;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string cIMEI;
        public int cpsID;
        public short versionNo;
        public short versionNoLittle;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string cParentName;          //Referrer
    }

    /// <summary>
    /// CMD_REG_USER_Rep body: RepType 1 = registered, otherwise reason says why not.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRegUserRep
    {
        public int RepType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// CMD_GET_SELF_INFO_REP body (also a game server's user report).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCommonInfo
    {
        /// <summary>
        /// Totals 172 bytes. With Pack = 1, gold starts at offset 44, right after the 40-byte
        /// nickName. Natural alignment would push it to 48 and misread every later field.
        /// </summary>
        public uint userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nickName;
        public long gold;
        public long shell;
        public long pearl;
        public long score;
        public uint avatar;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string cPhoneNum;
        /// <summary>
        /// Only 4 chars, or 8 bytes, on the wire.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string cSex;
        public int viplv;
        public long exp;
        /// <summary>
        /// An int rather than a bool, so any nonzero value has to be treated as set.
        /// </summary>
        public int m_bIsOpenVerifyPhone;
        public long HuaFeiPoint;
        public long LuckPoint;
        /// <summary>
        /// A 4-byte float sits between two longs. Changing it to double would move sharePoint by 4
        /// bytes.
        /// </summary>
        public float DepTolMoney;
        public long sharePoint;
    }

    /// <summary>
    /// One game type of CMD_USER_GOT_ALLGAMELIST with its entry limits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameTypeInfo
    {
        /// <summary>
        /// 4 ints plus 2 longs make 32 bytes per entry in the list reply.
        /// </summary>
        public int gameType;
        public int NeedVipLevel;
        public int NeedMinCannonMultiple;
        public int NeedMaxCannonMultiple;
        public long needGold;
        public long SignupGold;
    }

    /// <summary>
    /// One item of CMD_GOT_GAMES_ONLINENUM_REP.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct OnLineUserCount
    {
        /// <summary>
        /// 8 bytes per entry.
        /// </summary>
        public int gameType;
        public int userCount;
    }

    /// <summary>
    /// CMD_USER_SELECTGAMETYPE / CMD_GET_GAME_TYPE_SERVER_LIST_REQ / CMD_USER_SELECTGAMEID body;
    /// dwGameType holds a game type, or a game id for CMD_USER_SELECTGAMEID.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SUserSelectGameType
    {
        /// <summary>
        /// 8 bytes in total; the same record serves all three commands, and only the meaning of
        /// dwGameType changes.
        /// </summary>
        public int dwGameType;
        public int GamePlatform;
    }

    /// <summary>
    /// One item of CMD_GET_GAME_TYPE_SERVER_LIST_REP.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameServerInfo
    {
        /// <summary>
        /// 4 + 60 = 64 bytes per entry.
        /// </summary>
        public int gameId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string gameName;
    }

    /// <summary>
    /// CMD_GAME_COMMON_CONFIG_REQ body.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameCommonConfigReq
    {
        /// <summary>
        /// 4 + 4 + 2 + 2 = 12 bytes.
        /// </summary>
        public int platform;
        public int cpsId;
        public short bigVersion;
        public short littleVersion;
    }

    /// <summary>
    /// CMD_USER_SESSION_REP body: the token a reconnect sends back.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct userSession
    {
        /// <summary>
        /// 64 chars take 128 bytes, the same size as ReconnectReq.token, so a stored session fits
        /// that field unchanged.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string session;
    }

    /// <summary>
    /// CMD_USER_RECONNET_REQ body.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReconnectReq
    {
        /// <summary>
        /// 4 + 128 = 132 bytes; uid is unsigned, matching UserCommonInfo.userId.
        /// </summary>
        public uint uid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string token;
    }

    /// <summary>
    /// CMD_USER_RECONNET_RES body: res 0 = refused (reason says why).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReconnectRep
    {
        /// <summary>
        /// 4 + 100 = 104 bytes.
        /// </summary>
        public int res;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;
    }

    /// <summary>
    /// CMD_ERR_MSGBOX body.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SErrorMsg
    {
        /// <summary>
        /// A 100-char message, taking 200 bytes, twice the length of the other reason fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string msg;
    }
}
#endregion
