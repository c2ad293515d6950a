using System.Collections.Generic;
using Demo.Common.Network;

namespace Demo.Common.Model
{
    /// <summary>
    /// Entry limits and player count of one game type, from the game list
    /// (CMD_USER_GOT_ALLGAMELIST) and the online counts (CMD_GOT_GAMES_ONLINENUM_REP).
    /// GameConfigMap is keyed by the game type number.
    /// </summary>
    public class GameConfig
    {
        public static Dictionary<int, GameConfig> GameConfigMap = new Dictionary<int, GameConfig>();

        public int gameType;
        public int NeedVipLevel;
        public int NeedMinCannonMultiple;
        public int NeedMaxCannonMultiple;
        public long needGold;
        public long SignupGold;
        public int userCount;

        /// <summary>
        /// Stores the limits of every listed game type (counts already known are kept).
        /// </summary>
        public static void SetGameLimit(List<GameTypeInfo> gameTypes)
        {
            if (gameTypes == null)
            {
                return;
            }
            foreach (GameTypeInfo info in gameTypes)
            {
                GameConfig config;
                if (!GameConfigMap.TryGetValue(info.gameType, out config))
                {
                    config = new GameConfig();
                    config.gameType = info.gameType;
                    GameConfigMap[info.gameType] = config;
                }
                config.NeedVipLevel = info.NeedVipLevel;
                config.NeedMinCannonMultiple = info.NeedMinCannonMultiple;
                config.NeedMaxCannonMultiple = info.NeedMaxCannonMultiple;
                config.needGold = info.needGold;
                config.SignupGold = info.SignupGold;
            }
        }

        /// <summary>
        /// Stores the player count of every listed game type.
        /// </summary>
        public static void SetGameUserCount(List<OnLineUserCount> userCounts)
        {
            if (userCounts == null)
            {
                return;
            }
            foreach (OnLineUserCount count in userCounts)
            {
                GameConfig config;
                if (!GameConfigMap.TryGetValue(count.gameType, out config))
                {
                    config = new GameConfig();
                    config.gameType = count.gameType;
                    GameConfigMap[count.gameType] = config;
                }
                config.userCount = count.userCount;
            }
        }
    }
}
