/*
 * Supplies platform, channel and device facts to the SDK classes, mostly as fixed values: getsdkSP
 * returns "defaultPC", getPlatform returns "PC" and getPlatformId returns 3. Start must run first,
 * because it stores the GameObject that HttpLog and SdkLogin reach through instance. Start also
 * seeds the defaultCpsid key, which getCpsID reads back to choose the channel id. Most device
 * getters wrap an empty try block and return a default.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Network;
using LitJson;
using Demo.Lib;
using System;
using SdkConnect;
using Demo.Common.View;
using PCAPI = SdkConnect.PCSdk;

namespace SdkConnect
{
    public class SdkOthers : MonoBehaviour
    {
        /// <summary>
        /// Set in Start; HttpLog and SdkLogin.SignLogin dereference it, so they throw if they are
        /// called earlier.
        /// </summary>
        public static GameObject instance = null;
        /// <summary>
        /// Nothing in this class changes it, so HttpLog always sends.
        /// </summary>
        static bool openHttpLog = true;
        /// <summary>
        /// Guards against a second Java init call; it is reset to false on failure, so a later
        /// Start tries again.
        /// </summary>
        public static bool isInitAliGames = false;

        void Start()
        {
            instance = gameObject;
            // getsdkSP returns "defaultPC", so this block does not run with the current values.
            if (SdkOthers.getsdkSP() == "self_AliGames")
            {
                if (!isInitAliGames)
                {
                    try
                    {
                        // Reaches the current Android activity through UnityPlayer and calls its
                        // initAliGameSdk method; any exception, such as a missing class on another
                        // platform, is caught.
                        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                        jo.Call("initAliGameSdk");
                        isInitAliGames = true;
                    }
                    catch (Exception)
                    {
                        isInitAliGames = false;
                    }
                }
            }
            // Writes 0 only when the key is absent, so a value that is already stored stays.
            if (!LocalStorage.HasKey("defaultCpsid"))
            {
                int defaultCpsid = 0;

                LocalStorage.SetInt("defaultCpsid", defaultCpsid);
            }
        }

        /// <summary>
        /// Starts from 28, which passes the check, and is replaced by the stored defaultCpsid only
        /// when that is positive. For example, a stored 0 gives 28 and a stored 146 gives 146.
        /// </summary>
        public static int getCpsID()
        {
            int ret = 28;
            if (ret == 1 || ret == 17 || ret == 28)
            {
                if (PlayerPrefs.HasKey("defaultCpsid") && PlayerPrefs.GetInt("defaultCpsid") > 0)
                {
                    ret = PlayerPrefs.GetInt("defaultCpsid");
                }
            }
            return ret;
        }

        /// <summary>
        /// Callers switch on this string to choose channel-specific behaviour.
        /// </summary>
        public static string getsdkSP()
        {
            string ret = null;
            ret = "defaultPC";
            return ret;
        }


        public static int ChargeType()
        {
            return 1;
        }

        public static string getPlatform()
        {
            string ret = null;
            ret = "PC";
            return ret;
        }

        public static int getPlatformId()
        {
            int ret = 3;
            return ret;
        }

        public static bool isNeedShowRMB()
        {
            return false;
        }

        /// <summary>
        /// A thrown exception or a null identifier both end as an empty string, so callers never
        /// get null.
        /// </summary>
        public static string getDeviceId()
        {
            string ret = string.Empty;
            try
            {
                ret = SystemInfo.deviceUniqueIdentifier;
            }
            catch
            {
            }
            if (ret == null) ret = string.Empty;
            return ret;
        }

        /// <summary>
        /// Returns an empty string, the same default pattern the getters below use: an empty
        /// string, "PC", 0 or false.
        /// </summary>
        public static string getPhoneVersion()
        {
            string ret = string.Empty;
            try
            {
            }
            catch
            {
            }
            return ret;
        }

        public static string getPhoneModel()
        {
            string ret = "PC";
            try
            {
            }
            catch
            {
            }
            return ret;
        }

        public static string getNativePhoneNumber()
        {
            string ret = string.Empty;
            try
            {
            }
            catch
            {
            }
            return ret;
        }

        public static string getPhoneBrand()
        {
            string ret = string.Empty;
            try
            {
            }
            catch
            {
            }
            return ret;
        }

        public static void install(string path)
        {
            try
            {
            }
            catch
            {
            }
        }

        public static string getStartKey()
        {
            string ret = string.Empty;
            try
            {
            }
            catch
            {

            }
            return ret;
        }

        public static int getScreenBrightness()
        {
            int ret = 0;
            try
            {
            }
            catch
            {
            }
            return ret;
        }

        public static void setScreenBrightness(int paramInt)
        {
            try
            {
            }
            catch
            {
            }
        }

        public static string getStorageValue(string key)
        {
            string ret = string.Empty;
            try
            {

            }
            catch
            {
            }
            return ret;
        }

        public static bool setStorageValue(string key, string value)
        {
            bool ret = false;
            try
            {

            }
            catch
            {
            }
            return ret;
        }

        public static string getClipboardValue()
        {
            string ret = string.Empty;
            try
            {

            }
            catch
            {
            }
            return ret;
        }

        public static bool setClipboardValue(string value)
        {
            bool ret = false;
            try
            {

            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// Returns 0; an exception is only logged with its message.
        /// </summary>
        public static int getClipboardInviterValue()
        {
            int ret = 0;
            try
            {
            }
            catch (Exception ex)
            {
                Debug.LogError("------获取系统信息异常------------------ " + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Runs the coroutine on the SdkOthers component of instance, because a static method
        /// cannot start one.
        /// </summary>
        public static void HttpLog(int step)
        {
            if (openHttpLog == false)
            {
                return;
            }
            instance.GetComponent<SdkOthers>().StartCoroutine(instance.GetComponent<SdkOthers>().SendHttpLog(step));
        }

        /// <summary>
        /// Fills the query with the step, device id, cps id, a version text ending in the cps id,
        /// and getCommandLine's empty string. The yield then waits for the request to finish.
        /// </summary>
        IEnumerator SendHttpLog(int step)
        {
            string url = "http://allapp.example/home/device/add?step={0}&uniqueKey={1}&cpsid={2}&version={3}&otherKey={4}";
            WWW w = new WWW(string.Format(url, step, SdkOthers.getDeviceId(), SdkOthers.getCpsID(), "版本号:1.50.5." + SdkOthers.getCpsID(), SdkConnect.PCSdk.getCommandLine()));
            yield return w;
            if (w.error != null)
            {
            }
        }

        public static bool IsDefault()
        {
            // Returns the shared Define.isShiMing flag unchanged.
            return Demo.Lib.Define.isShiMing;
        }

        public static bool isMustRename()
        {
            return false;
        }
    }
}
