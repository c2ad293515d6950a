/*
 * Holds the game's shared configuration as a parsed LitJson tree and answers typed questions from
 * it. SetConfigJson must run first: it keeps the raw text and, only when the payload's success
 * field is 1, replaces the stored data node. Each getter then walks fixed keys under that node and
 * either parses the leaf's text as an int or compares it with "1". Only
 * GetSmallGameDisplayByGameType guards against failures.
 */
using UnityEngine;
using System;
using Demo.Lib;
using Demo.Common.Network;
using LitJson;

namespace Demo.Common.Model
{
    class GameCommonConfig
    {
        /// <summary>
        /// 游戏公共配置json
        /// </summary>
        private static string gameConfigJson = string.Empty;
        private static JsonData gameConfigJsonData = new JsonData();

        public GameCommonConfig()
        {
        }

        public static void SetConfigJson(string jsonStr)
        {
            gameConfigJson = jsonStr;
            JsonData json = JsonMapper.ToObject(gameConfigJson);
            // On any value other than 1 the method logs and returns, so the previously stored data
            // node stays in use.
            int ret = (int)json["success"];
            if (ret != 1)
            {
                UnityEngine.Debug.LogError(" 配置数据错误  ");
                return;
            }
            gameConfigJsonData = json["data"];
        }

        /// <summary>
        /// 是否开启小游戏功能
        /// </summary>
        /// <returns></returns>
        public static bool GetSmallGameSwitch()
        {
            // True only when the leaf reads exactly 1; 0 and 2 both give false.
            int smallGameSwitch = int.Parse(gameConfigJsonData["smallGameSwitch"].ToString());
            return smallGameSwitch == 1;
        }

        public static int GetLonggongJBTimes(int vipLv = 0)
        {
            int times = 0;
            // The key depends on the VIP level: for vipLv 3 this reads
            // data.longgongJbTimes.vip3.times.
            times = int.Parse(gameConfigJsonData["longgongJbTimes"]["vip" + vipLv]["times"].ToString());
            return times;
        }

        public static int GetLonggongJBKeepTime(int vipLv = 0)
        {
            int times = 0;
            times = int.Parse(gameConfigJsonData["longgongJbTimes"]["vip" + vipLv]["keepTime"].ToString());
            return times;
        }

        public static int GetLonggongDJTimes(int vipLv = 0)
        {
            int times = 0;
            times = int.Parse(gameConfigJsonData["longgongDjTimes"]["vip" + vipLv]["times"].ToString());
            return times;
        }

        public static int GetLonggongDJKeepTime(int vipLv = 0)
        {
            int times = 0;
            times = int.Parse(gameConfigJsonData["longgongDjTimes"]["vip" + vipLv]["keepTime"].ToString());
            return times;
        }

        public static int GetGlobalChatNeedZuanShi(int vipLv = 0)
        {
            int needZuanshi = 0;
            needZuanshi = int.Parse(gameConfigJsonData["globalChat"]["vip" + vipLv]["needZuanshi"].ToString());
            return needZuanshi;
        }

        public struct SmallGameDisplay
        {
            public bool display;
            public int vipLevel;
            public int curMultiple;
        };



        public static SmallGameDisplay GetSmallGameDisplayByGameType(int gameType)
        {
            SmallGameDisplay smallGameDisplay = new SmallGameDisplay();
            // Any exception is swallowed. Fields already assigned keep their values and the rest
            // stay at false and 0, e.g. a bad vipLevel leaves display set but curMultiple at 0.
            try
            {
                smallGameDisplay.display = gameConfigJsonData["smallGameDisplay"][gameType.ToString()]["display"].ToString() == "1";
                smallGameDisplay.vipLevel = int.Parse(gameConfigJsonData["smallGameDisplay"][gameType.ToString()]["vipLevel"].ToString());
                smallGameDisplay.curMultiple = int.Parse(gameConfigJsonData["smallGameDisplay"][gameType.ToString()]["curMultiple"].ToString());
            }
            catch (Exception)
            {

            }
            return smallGameDisplay;
        }

        /// <summary>
        /// 是否开启微付通，以此来控制能不能购买金币
        /// </summary>
        /// <returns></returns>
        public static bool GetWeiFuTongLive()
        {
            int wxPayChange = int.Parse(gameConfigJsonData["wxPayChange"].ToString());
            // Inverted compared with the other switches: a wxPayChange of 0 gives true, and any
            // other number gives false.
            return wxPayChange == 0;
        }

    }
}
