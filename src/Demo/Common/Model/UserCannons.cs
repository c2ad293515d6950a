using System;
using System.Collections.Generic;
using Demo.Buyu.Network;

namespace Demo.Common.Model
{
    /// <summary>
    /// 本机玩家拥有的炮台和炮台皮肤. 炮台等级看 Cannons 配置里的星数.
    /// </summary>
    public class UserCannons
    {
        /// <summary>
        /// 默认炮台, 没有任何炮台时用它.
        /// </summary>
        public const int DefaultCannonId = 1;

        /// <summary>
        /// 拥有的炮台: 炮台ID -> 到期时间 (Unix 秒), 0 表示永久.
        /// </summary>
        public static Dictionary<int, long> cannonMap = new Dictionary<int, long>();

        /// <summary>
        /// 拥有的炮台皮肤 (捕鱼 261).
        /// </summary>
        public static List<int> skinList = new List<int>();

        public static void SetCannon(int cannonId, long expireTime)
        {
            cannonMap[cannonId] = expireTime;
        }

        public static void ClearCannons()
        {
            cannonMap.Clear();
        }

        public static void SetSkinList(List<UserSkin> skins)
        {
            skinList.Clear();
            foreach (UserSkin skin in skins)
            {
                if (!skinList.Contains(skin.skinId))
                {
                    skinList.Add(skin.skinId);
                }
            }
        }

        /// <summary>
        /// 还能用的炮台里等级最高的一个.
        /// </summary>
        public static int getMaxLevelCannonId()
        {
            return GetMaxLevel(false);
        }

        /// <summary>
        /// 永久炮台里等级最高的一个.
        /// </summary>
        public static int getMaxLevelForeverCannonId()
        {
            return GetMaxLevel(true);
        }

        /// <summary>
        /// 星数高的优先, 星数相同取ID大的; 一个都没有时是默认炮台.
        /// </summary>
        private static int GetMaxLevel(bool foreverOnly)
        {
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            int bestId = DefaultCannonId;
            int bestLevel = int.MinValue;
            foreach (KeyValuePair<int, long> pair in cannonMap)
            {
                if (foreverOnly && pair.Value != 0)
                {
                    continue;
                }
                if (pair.Value != 0 && pair.Value < now)
                {
                    continue;
                }
                int level = Cannons.getCannonById(pair.Key).starLevel;
                if (level > bestLevel || (level == bestLevel && pair.Key > bestId))
                {
                    bestLevel = level;
                    bestId = pair.Key;
                }
            }
            return bestId;
        }
    }
}
