/*
 * Handles third-party login and logout. SignLogin picks a path by platform: any platform other
 * than "Android" goes to PCSdk.Login, and on Android the result passes through SignLoginBack to
 * doLogin. doLoginBack and doLogoutBack are instance methods that parse a JSON reply and compare
 * its resultFunction against the LoginResult codes as strings. On success, the credentials are
 * handed to Window_Login and also saved through saveUserNames. The channelToken and channelUID
 * fields it fills are read later by SdkPay.
 */
using UnityEngine;
using Demo.Common.View;
using LitJson;
using Demo.Common.Controller;
using System.Security.Cryptography;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;

namespace SdkConnect
{
    public class SdkLogin : MonoBehaviour
    {
        /// <summary>
        /// Values are compared as text, e.g. a resultFunction of "2" means Fail.
        /// </summary>
        enum LoginResult
        {
            Success = 1,
            Fail = 2,
            ChangeUser = 3,
        }

        /// <summary>
        /// Only saveUserNames sets this, to true.
        /// </summary>
        public static bool SDKLogined = false;
        /// <summary>
        /// Filled on a successful login; SdkPay joins channelUID and channelToken as "uid|token"
        /// for the qihu channels.
        /// </summary>
        public static string channelToken = string.Empty;
        public static string channelUID = string.Empty;

        /// <summary>
        /// The 0 returned here is both passed to Window_Login.doLogin and stored as
        /// SDKUserLoginType.
        /// </summary>
        public static int loginType()
        {
            return 0;
        }


        public static int needSdkLogin()
        {
            return 0;
        }

        public static bool AutoLogin()
        {
            return false;
        }

        public static bool needSdkLogout()
        {
            return false;
        }

        public static bool needLogoutWindow()
        {
            return false;
        }

        public static void SignLogin()
        {
            // getPlatform returns "PC", so this branch runs; it also runs for "IOS".
            // SdkOthers.Start must already have set SdkOthers.instance, or the GetComponent call
            // throws.
            if (SdkOthers.getPlatform() != "Android")
            {
                PCSdk.Login(SdkOthers.instance.GetComponent<SdkOthers>());
            }
            else
            {
                switch (SdkOthers.getsdkSP())
                {
                    case "noSDK":
                        Demo.Common.View.MessageToast.Show("暂时不支持第三方登陆", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
                        break;
                    default:
                        // Any SP other than "noSDK" passes an empty string straight on as the
                        // reply.
                        SignLoginBack("");
                        break;
                }
            }
        }

        public static void SignLoginBack(string json)
        {
            doLogin(json);
        }

        private static void doLogin(string json)
        {
        }

        /// <summary>
        /// A Fail reply shows resultMsg and stops; a ChangeUser reply, or any other code, does
        /// nothing here.
        /// </summary>
        void doLoginBack(string json)
        {
            DebugLog.Error("第三方登陆返回:" + json);
            Window_Waiting.Close();
            JsonData arr = JsonMapper.ToObject(json);
            if (arr["resultFunction"].ToString() == ((int)LoginResult.Fail).ToString())
            {
                MessageToast.Show(arr["resultMsg"].ToString(), MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            else if (arr["resultFunction"].ToString() == ((int)LoginResult.Success).ToString())
            {
                // The reply's sid becomes the user name and its uid becomes the password.
                string userName = arr["sid"].ToString();
                string userPass = arr["uid"].ToString();
                switch (SdkOthers.getsdkSP())
                {
                    // For these Baidu channels the uid is used as both the name and the password.
                    case "baidu":
                    case "baidushoujizhushou":
                    case "baiduduoku":
                    case "baiduborui":
                    case "baidutieba":
                        userName = userPass;
                        break;

                }
                // Starting a coroutine needs a MonoBehaviour instance, which is why this method is
                // not static.
                StartCoroutine(Window_Login.doLogin(userName, userPass, loginType()));
                // Stored after the login coroutine starts, so the later SdkPay calls see the same
                // name and uid.
                saveUserNames(userName, userPass, loginType());
                channelToken = userName;
                channelUID = userPass;
            }
        }

        private void auth(string json)
        {
        }

        private void authBack(string json)
        {
        }

        /// <summary>
        /// PC and IOS quit at once; on other platforms, needSdkLogout returns false, so the app
        /// quits through Demo.Main.ApplicationQuit.
        /// </summary>
        public static void doLogout(GameObject go = null)
        {
            if (SdkOthers.getPlatform() == "PC")
            {
                PCSdk.Logout();
            }
            else if (SdkOthers.getPlatform() == "IOS")
            {
                Application.Quit();
            }
            else
            {
                if (needSdkLogout() == false)
                {
                    Demo.Main.ApplicationQuit(null);
                }
                else
                {
                    // Only logs here; the actual exit would then come from doLogoutBack.
                    DebugLog.Info("通知sdk退出");
                }
            }
        }

        /// <summary>
        /// A Success reply quits and a ChangeUser reply returns to Window_Exit.OnFinish; the two
        /// checks are separate, but a single code can match only one of them.
        /// </summary>
        void doLogoutBack(string json)
        {
            DebugLog.Info("sdk退出返回" + json);
            JsonData arr = JsonMapper.ToObject(json);
            if (arr["resultFunction"].ToString() == ((int)LoginResult.Success).ToString())
            {
                Demo.Main.ApplicationQuit(null);
            }
            if (arr["resultFunction"].ToString() == ((int)LoginResult.ChangeUser).ToString())
            {
                Window_Exit.OnFinish(null);
            }
        }

        /// <summary>
        /// Persists the credentials under three LocalStorage keys and marks the SDK login as done.
        /// </summary>
        public static void saveUserNames(string userNameTmp, string userPassTmp, int userLoginTypeTmp = 0)
        {
            SDKLogined = true;
            LocalStorage.SetString("SDKUserName", userNameTmp);
            LocalStorage.SetString("SDKUserPwd", userPassTmp);
            LocalStorage.SetInt("SDKUserLoginType", userLoginTypeTmp);
        }

        public static void yingyongbaoLogin(string var)
        {
            // Passes the raw reply unchanged into the normal login path.
            SignLoginBack(var);
        }
    }
}
