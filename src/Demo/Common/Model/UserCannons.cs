using System;
using System.Collections.Generic;
using Demo.Buyu.Network;

namespace Demo.Common.Model
{
    /// <summary>
    /// The cannons and cannon skins the local player owns. A cannon's level is its star count in
    /// the Cannons config.
    /// </summary>
    public class UserCannons
    {
        /// <summary>
        /// The default cannon, used when no cannon is owned.
        /// </summary>
        public const int DefaultCannonId = 1;

        /// <summary>
        /// Owned cannons: cannon id -> expiry time (Unix seconds), 0 means permanent.
        /// </summary>
        public static Dictionary<int, long> cannonMap = new Dictionary<int, long>();

        /// <summary>
        /// Owned cannon skins (fishing 261).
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
        /// The highest level cannon still usable.
        /// </summary>
        public static int getMaxLevelCannonId()
        {
            return GetMaxLevel(false);
        }

        /// <summary>
        /// The highest level permanent cannon.
        /// </summary>
        public static int getMaxLevelForeverCannonId()
        {
            return GetMaxLevel(true);
        }

        /// <summary>
        /// More stars first, on equal stars the larger id; the default cannon when there is none.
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
