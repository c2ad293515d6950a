/*
 * Exposes share requests and handles the share result. Both public share methods log the request
 * and show a toast that the platform is not supported; an exception in the toast closes the
 * waiting window and shows an error toast. doShareBack parses a JSON reply, shows resultMsg on
 * Fail, and otherwise maps resultCode onto a share report sent to the server. Start keeps a
 * reference to the component in a static field.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using LitJson;

namespace SdkConnect
{
    public class SdkShare : MonoBehaviour
    {
        public enum ShareToWhere
        {
            WxToFriend = 0,             //微信好友
            WxToFriendCircle = 1,       //微信朋友圈
        }

        enum ShareResult
        {
            Success = 1,
            Fail = 2,
        }

        /// <summary>
        /// Set in Start from this GameObject's own SdkShare component.
        /// </summary>
        static SdkShare thisSdkShare = null;
        private void Start()
        {
            thisSdkShare = gameObject.GetComponent<SdkShare>();
        }

        public static void doShareToWXSTimeline(string title, string desc, string url)
        {
            Demo.Lib.DebugLog.Info("请求分享SDK");
            try
            {
                Demo.Common.View.MessageToast.Show("暂不支持该平台分享", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
            }
            catch
            {
                Window_Waiting.Close();
                MessageToast.Show("分享功能异常", MessageToast.speed.normal, "[73BDEE]");
            }
        }

        /// <summary>
        /// Behaves the same as doShareToWXSTimeline; the title, desc and url are not used.
        /// </summary>
        public static void doShareToWXSSession(string title, string desc, string url)
        {
            Demo.Lib.DebugLog.Info("请求分享SDK");
            try
            {
                Demo.Common.View.MessageToast.Show("暂不支持该平台分享", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
            }
            catch
            {
                Window_Waiting.Close();
                MessageToast.Show("分享功能异常", MessageToast.speed.normal, "[73BDEE]");
            }
        }

        /// <summary>
        /// A Fail reply returns before resultCode is read.
        /// </summary>
        void doShareBack(string json)
        {
            Window_Waiting.Close();
            JsonData arr = JsonMapper.ToObject(json);
            Debug.Log("resultFunction" + arr["resultFunction"].ToString());
            if (arr["resultFunction"].ToString() == ((int)ShareResult.Fail).ToString())
            {
                MessageToast.Show(arr["resultMsg"].ToString(), MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            Debug.Log("resultCode" + arr["resultCode"].ToString());
            // Code "0" reports share type 2 and "1" reports type 1; any other code sends nothing.
            if (arr["resultCode"].ToString() == "0")               //微信默认返回码：成功
            {
                PackSender.Send_CMD_SHARE_REQ(2);
            }
            else if (arr["resultCode"].ToString() == "1")
            {
                PackSender.Send_CMD_SHARE_REQ(1);
            }
        }
    }
}
