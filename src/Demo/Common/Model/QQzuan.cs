/*
 * Fetches and caches each user's two kinds of zuan info and turns them into sprite names for the
 * UI. Which kind applies depends on the channel id from SdkOthers.getCpsID(): 22 uses the Lan
 * data, 24 uses the Huang data, and any other id gets empty names at once. A cache hit answers
 * synchronously. A miss queues the callback or sprite under the user id and sends a request;
 * setHuangZuanInfo or setLanZuanInfo later stores the reply, drains that user's queue and removes
 * it. The queues are per user and shared by both kinds.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Common.Controller;
using System.Collections.Generic;
using SdkConnect;

namespace Demo.Common.Model
{
    /// <summary>
    /// 获取红蓝钻信息
    /// </summary>
    class QQzuan
    {

        /// <summary>
        /// Cache of Huang info keyed by user id; later replies overwrite an entry, and this class
        /// never removes one.
        /// </summary>
        public static Dictionary<uint, OtherUserHuangZuanInfo> UserHuangZuanInfo = new Dictionary<uint, OtherUserHuangZuanInfo>();

        public static Dictionary<uint, OtherUserLanZuanInfo> UserLanZuanInfo = new Dictionary<uint, OtherUserLanZuanInfo>();

        /// <summary>
        /// Pending callbacks per user; both info setters drain this same queue, so whichever kind
        /// arrives first answers them.
        /// </summary>
        public static Dictionary<uint, List<FinishGetZuanDelegate>> FinishGetZuanCallBack = new Dictionary<uint, List<FinishGetZuanDelegate>>();

        /// <summary>
        /// Pending sprites per user, drained the same way as the callbacks.
        /// </summary>
        public static Dictionary<uint, List<UISprite>> FinishGetZuanUISprite = new Dictionary<uint, List<UISprite>>();


        public QQzuan()
        {
        }

        public static void getZuanSpriteName(uint userId, FinishGetZuanDelegate func)
        {
            if (global::SdkConnect.SdkOthers.getCpsID() == 22)
            {
                if (UserLanZuanInfo.ContainsKey(userId))
                {
                    func(userId, getLanZuanSpriteName(UserLanZuanInfo[userId]), getLanNianSpriteName(UserLanZuanInfo[userId]));
                }
                else
                {
                    // Every miss sends a new request even if one is already pending, and all
                    // queued callbacks are answered by the first reply stored.
                    addFinishGetZuanCallBack(userId, func);
                    Demo.Common.Network.PackSender.Send_CMD_QQ_LANZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else if (global::SdkConnect.SdkOthers.getCpsID() == 24)
            {
                if (UserHuangZuanInfo.ContainsKey(userId))
                {
                    func(userId, getHuangZuanSpriteName(UserHuangZuanInfo[userId]), getHuangNianSpriteName(UserHuangZuanInfo[userId]));
                }
                else
                {
                    addFinishGetZuanCallBack(userId, func);
                    Demo.Common.Network.PackSender.Send_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else
            {
                // For any other channel the callback runs immediately with two empty names.
                func(userId, string.Empty, string.Empty);
            }
        }

        public static void setSprite(uint userId, UISprite sprite)
        {
            if (global::SdkConnect.SdkOthers.getCpsID() == 22)
            {
                if (UserLanZuanInfo.ContainsKey(userId))
                {
                    setToSprite(sprite, getLanZuanSpriteName(UserLanZuanInfo[userId]), getLanNianSpriteName(UserLanZuanInfo[userId]));
                }
                else
                {
                    addFinishGetZuanUISprite(userId, sprite);
                    Demo.Common.Network.PackSender.Send_CMD_QQ_LANZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else if (global::SdkConnect.SdkOthers.getCpsID() == 24)
            {
                if (UserHuangZuanInfo.ContainsKey(userId))
                {
                    setToSprite(sprite, getHuangZuanSpriteName(UserHuangZuanInfo[userId]), getHuangNianSpriteName(UserHuangZuanInfo[userId]));
                }
                else
                {
                    addFinishGetZuanUISprite(userId, sprite);
                    Demo.Common.Network.PackSender.Send_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else
            {
                // For any other channel both sprite names are cleared.
                setToSprite(sprite, string.Empty, string.Empty);
            }
        }


        public static void setHuangZuanInfo(OtherUserHuangZuanInfo data)
        {
            // The cache is written before the queues are drained, so a callback that asks again
            // for this user gets a cache hit.
            UserHuangZuanInfo[data.userId] = data;
            if (FinishGetZuanCallBack.ContainsKey(data.userId))
            {
                for (int i = 0; i < FinishGetZuanCallBack[data.userId].Count; i++)
                {
                    FinishGetZuanCallBack[data.userId][i](data.userId, getHuangZuanSpriteName(data), getHuangNianSpriteName(data));
                }
                // The entry is removed after the loop, so each queued callback runs once per
                // reply.
                FinishGetZuanCallBack.Remove(data.userId);
            }

            if (FinishGetZuanUISprite.ContainsKey(data.userId))
            {
                for (int i = 0; i < FinishGetZuanUISprite[data.userId].Count; i++)
                {
                    setToSprite(FinishGetZuanUISprite[data.userId][i], getHuangZuanSpriteName(data), getHuangNianSpriteName(data));
                }
                FinishGetZuanUISprite.Remove(data.userId);
            }
        }

        public static void setLanZuanInfo(OtherUserLanZuanInfo data)
        {
            UserLanZuanInfo[data.userId] = data;
            if (FinishGetZuanCallBack.ContainsKey(data.userId))
            {
                for (int i = 0; i < FinishGetZuanCallBack[data.userId].Count; i++)
                {
                    FinishGetZuanCallBack[data.userId][i](data.userId, getLanZuanSpriteName(data), getLanNianSpriteName(data));
                }
                FinishGetZuanCallBack.Remove(data.userId);
            }

            if (FinishGetZuanUISprite.ContainsKey(data.userId))
            {
                for (int i = 0; i < FinishGetZuanUISprite[data.userId].Count; i++)
                {
                    setToSprite(FinishGetZuanUISprite[data.userId][i], getLanZuanSpriteName(data), getLanNianSpriteName(data));
                }
                FinishGetZuanUISprite.Remove(data.userId);
            }

        }

        static void addFinishGetZuanCallBack(uint userId, FinishGetZuanDelegate func)
        {
            // Reuses an existing list when there is one, so several waiters on one user are all
            // kept; the same delegate added twice is called twice.
            List<FinishGetZuanDelegate> list = new List<FinishGetZuanDelegate>();
            if (FinishGetZuanCallBack.ContainsKey(userId))
            {
                list = FinishGetZuanCallBack[userId];
            }

            list.Add(func);
            FinishGetZuanCallBack[userId] = list;
        }

        static void addFinishGetZuanUISprite(uint userId, UISprite us)
        {
            List<UISprite> list = new List<UISprite>();
            if (FinishGetZuanUISprite.ContainsKey(userId))
            {
                list = FinishGetZuanUISprite[userId];
            }

            list.Add(us);
            FinishGetZuanUISprite[userId] = list;
        }


        static string getLanZuanSpriteName(OtherUserLanZuanInfo data)
        {
            string str = string.Empty;
            if (data.is_blue == 1)
            {
                // Set only when is_blue is 1, e.g. blue_level 3 gives "zuan-3"; otherwise the name
                // is empty, which clears the sprite.
                str = "zuan-" + data.blue_level;
            }
            
            return str;
        }

        static string getLanNianSpriteName(OtherUserLanZuanInfo data)
        {
            string str = string.Empty;
            // The year badge needs both flags, so a year flag without is_blue gives an empty name.
            if (data.is_blue == 1 && data.is_year_blue == 1)
            {
                str = "nianzuan";
            }

            return str;
        }

        static string getHuangZuanSpriteName(OtherUserHuangZuanInfo data)
        {
            string str = string.Empty;
            if (data.is_yellow == 1)
            {
                // The level appears twice, e.g. yellow_level 5 gives "zuan-5-5".
                str = "zuan-" + data.yellow_level + "-" + data.yellow_level;
            }

            return str;
        }

        static string getHuangNianSpriteName(OtherUserHuangZuanInfo data)
        {
            string str = string.Empty;
            // As with the Lan data, the year badge needs both is_yellow and is_year_yellow set to
            // 1.
            if (data.is_yellow == 1 && data.is_year_yellow == 1)
            {
                str = "nianzuanhuang";
            }

            return str;
        }

        static void setToSprite(UISprite us,string str1,string str2)
        {
            // A null sprite is skipped without error.
            if (us != null)
            {
                us.spriteName = str1;

                // The child named nian is optional: when it is present, its UISprite gets the
                // second name; otherwise only the main sprite changes.
                if (us.transform.Find("nian") != null)
                {
                    us.transform.Find("nian").GetComponent<UISprite>().spriteName = str2;
                }
            }
            
        }

    }




}
