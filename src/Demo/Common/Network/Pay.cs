using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 支付签名请求 (CMD_DEP_GOT_SIGN_REQ). The server answers CMD_DEP_GOT_SIGN_REP with a JSON
    /// string, or CMD_DEP_GOT_SIGN_FAILED_REP. Size is 6×4 + 400 = 424 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct paySign
    {
        public int channel_type;        //支付渠道类型
        public uint UserID;             //玩家ID
        public int BuyThingsID;         //商品ID
        public int BuyNum;              //购买数量
        public int CpsID;               //渠道号
        public int lenChannelUID;       //渠道用户标识长度
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 200)]
        public string channelUID;       //渠道用户标识("pc"、"android"、"uid|token")
    }

    /// <summary>
    /// 支付成功后通知服务器查单 (CMD_DEP_GOT_CALL_SERVER_REQ). The server credits only after its own
    /// check of the order. Size is 2×4 + 128 = 136 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DepGotCallServer
    {
        public int channelType;         //支付渠道类型
        public int cpsId;               //渠道号
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string orderId;          //订单号
    }

    /// <summary>
    /// IOS 支付凭证 (CMD_apple_receipt_REQ), the first form of ApplePay2 without an order id.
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
    /// 渠道支付方式 (CMD_GETPAYTYPE_REP): payType for IOS, vipLevel gates the yingyongbao pay.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ClientPayType
    {
        public int payType;
        public int vipLevel;
    }
}
