namespace SdkConnect
{
    /// <summary>
    /// Pay channel of an order (paySign.channel_type). On PC 2 and 3 open the alipay and weixin
    /// pay pages (PCSdk.SignPayBack); 33, the weixin web page, is set by SdkPay itself.
    /// </summary>
    public enum PayChannelType
    {
        alipay = 2,
        weixin = 3,
        huifubao = 4,
        weifutong = 5,
    }
}
