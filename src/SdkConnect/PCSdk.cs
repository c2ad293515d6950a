/*
 * Runs the PC payment path. Pay records the goods id and count in static fields and opens the
 * pay-type window. The choice made there comes back through doPay, which builds a paySign from
 * those stored fields and sends it through SdkPay.SignPaySend. The server reply reaches
 * SignPayBack, which opens an in-game web page for the chosen channel. The three calls share
 * static state, so they must run in the order Pay, doPay, SignPayBack. Logout simply quits the
 * application.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Common.Model;
using LitJson;
using Demo.Common.Controller;
using Demo.Lib;
using System.Security.Cryptography;

namespace SdkConnect
{
    public class PCSdk : MonoBehaviour
    {
        public static string uid;
        public static string token = null;
        /// <summary>
        /// Set by Pay and read by doPay, so a doPay with no earlier Pay sends 0 for the goods and
        /// the count.
        /// </summary>
        static int goodsId;
        static int goodsNum;
        /// <summary>
        /// Stored by doPay and read later by SignPayBack to pick the web path; any value other than
        /// 2 or 3 opens nothing.
        /// </summary>
        static int payChannelType;

        public static string getCommandLine()
        {
            return string.Empty;
        }

        public static void initSDK(string commandLine)
        {
        }

        public static void Login(MonoBehaviour mb)
        {
        }

        /// <summary>
        /// With no arguments it buys goods 26 with a count of 1.
        /// </summary>
        public static void Pay(int BuyThingsID = 26, int BuyNum = 1)
        {
            goodsId = BuyThingsID;
            goodsNum = BuyNum;
            SelectPayType.Show();
        }

        public static void doPay(int payChannelTypeTmp)
        {
            payChannelType = payChannelTypeTmp;
            // channelUID is the fixed "pc", and the user id is the current role's id.
            SdkPay.SignPaySend(new paySign()
            {
                UserID = Demo.Common.Model.UserInfo.Role.Id,
                BuyThingsID = goodsId,
                BuyNum = goodsNum,
                CpsID = SdkOthers.getCpsID(),
                channel_type = payChannelType,
                channelUID = "pc",
            });
        }

        public static void SignPayBack(string json)
        {
            // Parsed before the waiting window closes, so input that is not JSON throws before the
            // window is closed.
            JsonData arr = JsonMapper.ToObject(json);
            Window_Waiting.Close();
            if (payChannelType == 2)
            {
                // The url value from the reply goes into the path, e.g. a url "abc" gives the path
                // "api/alipay/url/abc/".
                string homeUrl = Demo.Lib.WebViewConfig.getUrl("api/alipay/url/" + arr["url"] + "/");
                Debug.Log("请求支付url:" + homeUrl);
                Demo.Lib.UniWebDemo.show(homeUrl, string.Empty, true, new Vector4(100, 0, 0, 0), false);
            }

            if (payChannelType == 3)
            {
                string homeUrl = Demo.Lib.WebViewConfig.getUrl("api/weixin/url/" + arr["url"] + "/");
                Debug.Log("请求支付url:" + homeUrl);
                Demo.Lib.UniWebDemo.show(homeUrl, string.Empty, true, new Vector4(100, 0, 0, 0), false);
            }
        }

        public static void Logout()
        {
            Application.Quit();
        }
    }
}
