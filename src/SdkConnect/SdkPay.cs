/*
 * Routes a purchase by platform. SignPay stores the request in the static PayData. PC hands off to
 * PCSdk.Pay, which builds its own paySign later, and IOS goes to IAPExample. Android fills in the
 * cps and channel data and opens the pay-type window. channel_typeChange records the chosen
 * channel and the native function name, then sends PayData. The server's sign reply reaches
 * SignPayBack, which either opens a URL in the browser or goes to doPay. doPayBack reports a
 * confirmed order back to the server. PayData and CallAndriodFunction are shared, so SignPay must
 * come before the other calls.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using LitJson;
using Demo.Lib;

namespace SdkConnect
{
    public class SdkPay : MonoBehaviour
    {
        enum PayResult
        {
            Success = 1,
            Fail = 2,
        }

        /// <summary>
        /// Set to "pay" by SignPay and then by channel; the value "web" makes SignPayBack open the
        /// reply's URL instead of calling doPay.
        /// </summary>
        static string CallAndriodFunction = string.Empty;
        /// <summary>
        /// Set by SignPay, changed by channel_typeChange, and read by doPayBack for the channel
        /// type.
        /// </summary>
        static paySign PayData;

        private void Start()
        {
        }

        public static void SignPay(Demo.Common.Network.paySign data)
        {
            // Stored before branching; the PC path passes on only the id and the count.
            PayData = data;
            if (SdkOthers.getPlatform() == "PC")
            {
                PCSdk.Pay(data.BuyThingsID, data.BuyNum);
            }
			else if (SdkOthers.getPlatform() == "IOS")
			{
				IAPExample.getGoods(data.BuyThingsID,data.BuyNum);
			}
            else
            {
                // Stays 0 on every path through the switch, so the Android flow ends at the
                // pay-type window.
                int defaultType = 0;
                PayData.CpsID = SdkOthers.getCpsID();

                PayData.lenChannelUID = 0;
                PayData.channelUID = string.Empty;
                CallAndriodFunction = "pay";
                switch (SdkOthers.getsdkSP())
                {
                    case "bydjs_self_huawei":
                        PayData.channelUID = "new";
                        break;
                    case "qihu":
                    case "qihu2":
                    case "bydjs_self_qihu":
                        // Sends the login's uid and token joined by a bar, e.g. "123|abc".
                        PayData.channelUID = SdkLogin.channelUID + "|" + SdkLogin.channelToken;
                        break;
                    case "yingyongbao":
                        if (Demo.Common.Controller.Handle_CMD_GETPAYTYPE_REP.AndroidPayVipLevel > Demo.Common.Model.UserInfo.Role.viplv)
                        {
                            string appinfo = "";

                            if (appinfo.Length == 0)
                            {
                                MessageToast.Show("支付失败，请重新登陆游戏", MessageToast.speed.normal, "[73BDEE]");
                            }
                            else
                            {
                                PayData.channelUID = appinfo;
                            }
                        }
                        else
                        {
                            defaultType = 0;
                        }
                        break;
                    case "noSDK":
                        Demo.Common.View.MessageToast.Show("暂时不支持支付", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
                        // Returns before the pay-type window, so no sign request is sent.
                        return;
                }
                if (defaultType == 0)
                {
                    PayData.channelUID = "android";
                    SelectPayType.Show();
                    return;
                }
                channel_typeChange((PayChannelType)defaultType);
            }
        }

        /// <summary>
        /// Does nothing unless BuyThingsID is positive. huifubao, alipay and weifutong each set
        /// their own native function name, and any other channel keeps "pay". When weifutong is not
        /// live, the request switches to the web flow with channel type 33 and channelUID "weixin".
        /// </summary>
        public static void channel_typeChange(PayChannelType channel_type)
        {
            if (PayData.BuyThingsID > 0)
            {
                PayData.channel_type = (int)channel_type; // 获取支付类型
                if (channel_type == PayChannelType.huifubao)
                {
                    CallAndriodFunction = "unityHFTWXPay";
                }
                if (channel_type == PayChannelType.alipay)
                {
                    CallAndriodFunction = "unityALiPay";
                }
                if (channel_type == PayChannelType.weifutong)
                {
                    if (GameCommonConfig.GetWeiFuTongLive())
                    {
                        CallAndriodFunction = "unityWFTWXPay";
                    }
                    else
                    {
                        CallAndriodFunction = "web";
                        PayData.channel_type = 33;
                        PayData.channelUID = "weixin";
                    }
                }
                SignPaySend();
            }
        }

        /// <summary>
        /// Shows the waiting window before the sign request goes out; the reply handlers are what
        /// close it.
        /// </summary>
        public static void SignPaySend(paySign Data)
        {
            Window_Waiting.Show(0.7f, "正在前往充值页面，请稍后...", 0, true);
            PackSender.Send_CMD_DEP_GOT_SIGN_REQ(Data);
        }

        /// <summary>
        /// Sends the PayData that SignPay and channel_typeChange built up.
        /// </summary>
        static void SignPaySend()
        {
            SignPaySend(PayData);
        }

        /// <summary>
        /// Dispatches by the same platform test as SignPay, so on Android it depends on the
        /// CallAndriodFunction chosen earlier.
        /// </summary>
        public static void SignPayBack(string json)
        {
            if (SdkOthers.getPlatform() == "PC")
            {
                PCSdk.SignPayBack(json);
            }
			else if (SdkOthers.getPlatform() == "IOS")
			{
				IAPExample.SignPayBack(json);
			}
            else
            {
                if (CallAndriodFunction != "web")
                {
                    doPay(json);
                }
                else
                {
                    JsonData arr = JsonMapper.ToObject(json);
                    Window_Waiting.Close();
                    // Opens the reply's url in the system browser rather than through a native SDK
                    // call.
                    Application.OpenURL(arr["url"].ToString());
                }
            }
        }

        /// <summary>
        /// Logs the function name and the reply; only an exception closes the waiting window and
        /// shows a toast.
        /// </summary>
        static void doPay(string json)
        {
            try
            {
                DebugLog.Error("CallAndriodFunction->" + CallAndriodFunction + ",json->" + json);
            }
            catch
            {
                Window_Waiting.Close();
                MessageToast.Show("支付异常", MessageToast.speed.normal, "[73BDEE]");
            }
        }

        /// <summary>
        /// A Fail reply shows resultMsg. On Success, the server is notified with PayData's channel
        /// type, the current cps id and the orderId, unless the orderId is "0". User info is
        /// refreshed in either case.
        /// </summary>
        void doPayBack(string json)
        {
            DebugLog.Error(json);
            Window_Waiting.Close();
            JsonData arr = JsonMapper.ToObject(json);
            if (arr["resultFunction"].ToString() == ((int)PayResult.Fail).ToString())
            {
                MessageToast.Show(arr["resultMsg"].ToString(), MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            else if (arr["resultFunction"].ToString() == ((int)PayResult.Success).ToString())
            {
                DepGotCallServer sendData = new DepGotCallServer();
                sendData.channelType = PayData.channel_type;
                sendData.cpsId = SdkOthers.getCpsID();
                sendData.orderId = arr["orderId"].ToString();
                if (arr["orderId"].ToString() != "0")
                {
                    PackSender.Send_CMD_DEP_GOT_CALL_SERVER_REQ(sendData);
                }
                PackSender.GetUserInfo(true);
            }
        }

    }
}
