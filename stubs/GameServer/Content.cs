// Game server stand-in: the fixed game content (game list, fish, goods, VIP, items, tasks, sign-in,
// activities, welcome mails, common config) read from content.json beside the program.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public class Content
    {
        public NewUserConfig newUser;
        public int[] cannonMultiples;
        public List<GameConfigEntry> games;
        public List<FishConfig> fish;
        public int fishMaxAlive = 20;
        public int fishIntervalMs = 1000;
        public double catchScale = 1.0;
        public List<VipEntry> vip;
        public List<ItemEntry> items;
        public List<GoodsEntry> goods;
        public JObject commonConfig;
        public List<DailyTaskEntry> dailyTasks;
        public List<HuoyueBoxEntry> huoyueBoxes;
        public List<SignInEntry> signIn;
        public List<JObject> activities;
        public List<MailConfig> welcomeMails;
        public string notice;
        public JArray board;
        public long vipFreeGold = 10000;
        public string finishAllReward;
        public List<NewbieTaskEntry> newbieTasks;
        /// <summary>
        /// Redeem codes: code -> reward "itemId:num|...".
        /// </summary>
        public Dictionary<string, string> cdkeys;
        public RaceConfig race;
        public NewbieGuideConfig newbieGuide;
        /// <summary>
        /// Cannons (bought for NoLimitWorth diamonds, giving NoLimitReward gold) and cannon skins.
        /// </summary>
        public List<Demo.Common.Network.CannonBaseConfig> cannons;
        public List<Demo.Common.Network.CannonSkinConfig> skins;
        /// <summary>
        /// Energy cannon: on for seconds after every catches catches of a seat.
        /// </summary>
        public EnergyCannonConfig energyCannon;

        public static Content Load(string file)
        {
            return JsonConvert.DeserializeObject<Content>(File.ReadAllText(file));
        }
    }

    public class NewUserConfig
    {
        public long gold, diamond, pearl;
        public int vipLevel, avatar, maxMultiple;
        public Dictionary<string, long> items;
    }

    /// <summary>
    /// Gold for the newbie guide's kills in a room: each guided fish (258, in order), the warhead kill (275).
    /// </summary>
    public class NewbieGuideConfig
    {
        public long[] fishGold;
        public long bossGold;
    }

    public class EnergyCannonConfig
    {
        public int catches, seconds;
    }

    public class GameConfigEntry
    {
        public int gameType, gameId;
        public string name;
        public int needVipLevel, needMinCannonMultiple, needMaxCannonMultiple;
        public long needGold, signupGold;
        public int baseGold, tables;
    }

    public class FishConfig
    {
        public int type, value, pathFrom, pathTo, weight;
        /// <summary>
        /// What a catch of this fish drops: "itemId:count|..." (empty: nothing).
        /// </summary>
        public string drops;
    }

    public class VipEntry
    {
        public int vipLevel, needMoney;
        public float chargeRate;
        public string vipPresents;
    }

    public class ItemEntry
    {
        public int ID, ImgID, WorthGold, UseType, MaxCount, SortID;
        public string Name, Description;
    }

    public class GoodsEntry
    {
        public int goodsId, mallType, itemId, costType, iconId, sortId;
        public long itemNum, costNum;
        public string itemTitle, detail, description;
    }

    public class DailyTaskEntry
    {
        public int taskId, taskType, requirNum, huoyue;
        public string description, reward;
    }

    public class HuoyueBoxEntry
    {
        public int huoyueType, requirNum;
        public string reward;
    }

    public class RaceConfig
    {
        public long signUpGold;
        public int peopleNum, limitBulletCount, totalTime;
        public List<RaceRewardEntry> rewards;
    }

    public class RaceRewardEntry
    {
        public int rankBegin, rankEnd, itemId;
        public long itemNum;
    }

    public class NewbieTaskEntry
    {
        public int taskId, taskType, requirNum, needBullet, limitTime;
        public string taskName, reward;
    }

    public class SignInEntry
    {
        public int days;
        public string reward;
    }

    public class MailConfig
    {
        public int type;
        public string title, contentText, itemList;
    }
}
