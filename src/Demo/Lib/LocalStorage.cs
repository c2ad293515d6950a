/*
 * Wraps PlayerPrefs so that storage is switched off when getCpsID returns 136 or 172. On those
 * channels, reads return an empty string, 0 or false, and writes and DeleteAll do nothing. On any
 * other channel each call passes straight through. LocalStorageUserName forwards to LocalStorage
 * with unchanged keys, so it shares the same store and the same channel rule.
 */
namespace Demo.Lib
{
    using System.Text;
    using UnityEngine;

    public class LocalStorage
    {

        /// <summary>
        /// PlayerPrefs also gives an empty string for a missing key, so a blocked channel and an
        /// unset key look the same to callers.
        /// </summary>
        public static string GetString(string key)
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return string.Empty;
            }
            return PlayerPrefs.GetString(key);
        }
        public static int GetInt(string key)
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return 0;
            }
            return PlayerPrefs.GetInt(key);
        }

        /// <summary>
        /// On a blocked channel this returns 0f, not defaultValue, so callers expecting their
        /// default there get 0.
        /// </summary>
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return 0f;
            }
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return;
            }
            PlayerPrefs.SetFloat(key, value);
        }


        public static void SetInt(string key, int value)
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return;
            }
            PlayerPrefs.SetInt(key, value);
        }

        public static void SetString(string key, string value)
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return;
            }
            PlayerPrefs.SetString(key, value);
        }
        /// <summary>
        /// Blocked channels report every key as absent, matching the empty values the getters
        /// return there.
        /// </summary>
        public static bool HasKey(string key)
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return false;
            }
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteAll()
        {
            if (SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172)
            {
                return;
            }
            PlayerPrefs.DeleteAll();
        }


    }

    /// <summary>
    /// Adds no key prefix or transformation; each method is a direct pass-through.
    /// </summary>
    public class LocalStorageUserName
    {
        public static string GetString(string key)
        {
            string v = LocalStorage.GetString(key);
            return v;
        }

        public static void SetString(string key, string value)
        {
            LocalStorage.SetString(key, value);
        }

        public static int GetInt(string key)
        {
            int v = LocalStorage.GetInt(key);
            return v;
        }

        public static void SetInt(string key, int value)
        {
            LocalStorage.SetInt(key, value);
        }

    }
}
