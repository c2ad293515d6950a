using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Payment sign request (CMD_DEP_GOT_SIGN_REQ). The server answers CMD_DEP_GOT_SIGN_REP with a
    /// JSON string, or CMD_DEP_GOT_SIGN_FAILED_REP. Size is 6×4 + 400 = 424 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct paySign
    {
        public int channel_type;        //Payment channel type
        public uint UserID;             //Player id
        public int BuyThingsID;         //Goods id
        public int BuyNum;              //Count bought
        public int CpsID;               //Channel number
        public int lenChannelUID;       //Length of the channel user id
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string channelUID;       //Channel user id ("pc", "android", "uid|token")
    }

    /// <summary>
    /// After a payment, asks the server to check the order (CMD_DEP_GOT_CALL_SERVER_REQ). The
    /// server credits only after its own check of the order. Size is 2×4 + 128 = 136 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DepGotCallServer
    {
        public int channelType;         //Payment channel type
        public int cpsId;               //Channel number
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string orderId;          //Order id
    }

    /// <summary>
    /// IOS payment receipt (CMD_apple_receipt_REQ): the first form of ApplePay2, with no order id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ApplePay
    {
        public int channel_type;

        public uint UserID;

        public int CpsID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5000)]
        public string receipt;
    }

    /// <summary>
    /// Channel pay type (CMD_GETPAYTYPE_REP): payType for IOS, vipLevel gates the yingyongbao pay.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ClientPayType
    {
        public int payType;
        public int vipLevel;
    }
}
