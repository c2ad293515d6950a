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
        /// <summary>Chance in percent that a forge without the catalyst works.</summary>
        public int forgeChance = 50;
        public string finishAllReward;
        /// <summary>The gift of the n-th signed day; the last one repeats.</summary>
        public string[] signInRewards;
        /// <summary>Switches and lists the hall asks for.</summary>
        public bool shareOpen, bindPhoneOpen, dailyTehuiOpen;
        public int userActionReport;
        public List<NewbieTaskEntry> newbieTasks;
        /// <summary>
        /// Redeem codes: code -> reward "itemId:num|...".
        /// </summary>
        public Dictionary<string, string> cdkeys;
        public RaceConfig race;
        /// <summary>
        /// Levels by experience (the client's own table, UserInfo.GetExpLevelConfig) with their rewards;
        /// a catch worth noticeMinGold runs noticeText ({0} nick, {1} fish type, {2} gold) on the marquee.
        /// </summary>
        public List<ExpLevelEntry> expLevels;
        public long noticeMinGold;
        public string noticeText;
        /// <summary>
        /// The tips at login ({0} unread mails, {0} task rewards to claim) and the service desk's answer.
        /// </summary>
        public string mailTipText, taskTipText, serviceAnswer;
        /// <summary>The novice seven days' tasks, one a day from the account's first day (taskType 1: fish caught).</summary>
        public List<Demo.Common.Network.Task7days> sevenDayTasks;
        public FishEventsConfig events;
        public BigRaceConfig bigRace;
        public Pk2Config pk2;
        public PetRoomConfig petRoom;
        /// <summary>The tickets of PaTa's boss floors 15, 16 ... (the client's map, PaTa/View/StartPanel.cs:49-57).</summary>
        public int[] pataTickets;
        public DuoBaoConfig duobao;
        public List<GoodsEntry> exchangeGoods;
        /// <summary>The tomorrow gift of days 2..7.</summary>
        public string[] tomorrowRewards;
        public List<TitleEntry> titles;
        /// <summary>How long the lucky bag is offered from the account's first day.</summary>
        public long luckyBagSeconds;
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
        public CaijinContent caijin;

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
        // cannon skins owned from the start (the client shows no other way to get one)
        public int[] skins;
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

    public class ExpLevelEntry
    {
        public int level;
        public long exp;
        public string reward;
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
        public int ID, ImgID, WorthGold, UseType, MaxCount, SortID, GoodsId;
        public bool AllowTrade, AllowHecheng;
        public int TradeLimitVip, TradeCount;
        public string HechengCailiao;
        public string Name, Description;
    }

    public class GoodsEntry
    {
        public int goodsId, mallType, itemId, costType, iconId, sortId;
        public int hotType, sendItemId, sendItemNum;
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

    /// <summary>
    /// The fishing rooms' timed events (seconds): fish tide, boss fish, mech-boss call window,
    /// bounty.
    /// </summary>
    public class FishEventsConfig
    {
        public int tideSeconds, callWindowSeconds, bossSeconds, bountySeconds;
        public List<BossFishConfig> bossFish;
        public MechBossConfig mechBoss;
        public BountyConfig bounty;
    }

    public class BossFishConfig : FishConfig
    {
        public string name;
    }

    public class MechBossConfig
    {
        public int hornItem, seconds, bossValue, minionValue;
    }

    public class BountyConfig
    {
        public int limitSec, itemId;
        public long itemNum;
        public string requir;
    }

    /// <summary>
    /// DaJiang (big prize): bullets a round, the daily opening hours ("HH:mm"), the rank rewards.
    /// </summary>
    public class BigRaceConfig
    {
        public int bullets;
        public string startTime, endTime;
        public List<RaceRewardEntry> rewards;
    }

    /// <summary>
    /// Head-to-head (Pk2DanTou 500-503): bullets and seconds a round, tables, opening hours, rewards by rank.
    /// </summary>
    public class Pk2Config
    {
        public int bulletCount, totalTime, tables;
        public string startTime, endTime;
        public List<RaceRewardEntry> rewards;
    }

    /// <summary>
    /// The pet room (JuLong 50/51): its purse is the dragon-crystal item; a warhead item exchanges for crystals.
    /// </summary>
    public class PetRoomConfig
    {
        public int crystalItem, warheadItem;
        public long exchangeCrystals;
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

    public class DuoBaoConfig
    {
        public string cost, baijinCost;
        public List<DuoBaoPrize> prizes, baijinPrizes;
    }

    public class DuoBaoPrize
    {
        public int prizeId, itemId;
        public long itemNum;
        public string prizeName;
    }

    public class TitleEntry
    {
        public int type, sortId, titleId, requirNum, limitHours, imgId;
        public string titleName, titleRequir;
    }
}
