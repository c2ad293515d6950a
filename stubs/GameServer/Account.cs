// Game server stand-in: one registered user and what the server keeps for it.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    public class Account
    {
        public uint Id;
        public string Name;
        public string Password;
        public string Nick;
        public string Phone = string.Empty;
        public string Sex = "男";
        public string RealName = string.Empty;
        public string IdCard = string.Empty;
        /// <summary>
        /// Real-name state: 0 not given, 1 under review, 2 verified (RealNameVerifyState).
        /// </summary>
        public int RealNameState;
        public long LastVipFreeGoldTicks;
        /// <summary>
        /// New-player bounty: index of the next task, and the catch counters when it was handed out.
        /// </summary>
        public int NewbieTaskIndex;
        public int NewbieCatchMark, NewbieGoldCatchMark;
        public int CatchCount, GoldCatchCount;
        // fishing-room items used (SkillWidget: locks, bomb, freeze, summon, warheads, horn)
        public int SkillUses;
        /// <summary>
        /// LongGong entries today by game type, and the day they count for.
        /// </summary>
        public readonly Dictionary<int, int> LongGongEntries = new Dictionary<int, int>();
        public DateTime LongGongDay = DateTime.Now.Date;
        public readonly HashSet<int> SevenDaysTaken = new HashSet<int>();
        public DateTime ReliefDay = DateTime.Now.Date;
        public int ReliefTaken;
        public long LastReliefTicks;
        public readonly HashSet<string> UsedCdkeys = new HashSet<string>();
        public long LastVipPresentTicks;
        public uint Referrer;
        public bool GuideDone;
        /// <summary>
        /// Newbie guide in a room: its fish kills paid so far, its warhead kill paid.
        /// </summary>
        public int NewbieKills;
        public bool NewbieBossPaid;
        /// <summary>
        /// Cannons owned (cannon id -> expiry in Unix seconds, 0 forever; the default cannon 1 always),
        /// the one in use; cannon skins owned, the one in use (0 none).
        /// </summary>
        public readonly Dictionary<int, long> Cannons = new Dictionary<int, long> { { 1, 0 } };
        public int CannonId = 1;
        public readonly HashSet<int> Skins = new HashSet<int>();
        public int SkinId;
        public BigRaceResult LastBigRace;
        public int BigRaceBest;
        // the dragon crystals (petRoom.crystalItem) the client was last told (CMD_LONGJING_REMIAN_REP)
        public long SentCrystals;
        // treasure draw: the prizes left in the pool (null = full), points earned
        public List<int> DuoBaoPool;
        public long DuoBaoPoints;
        public readonly HashSet<int> TomorrowTaken = new HashSet<int>();
        // titles owned: id -> limit (unix seconds); null until first asked
        public Dictionary<int, long> Titles;
        public int TitleId;
        // coin goods whose first-purchase double was paid
        public readonly HashSet<int> MallDoubled = new HashSet<int>();
        // daily-task (by task id) and activity (by id) progress the client was last told
        public readonly Dictionary<int, int> SentTaskProgress = new Dictionary<int, int>();
        public readonly Dictionary<int, int> SentActivityProgress = new Dictionary<int, int>();
        // bonus fish caught toward the next draw and their pooled catch gold (Caijin.cs)
        public int CaijinFishNum;
        public long CaijinFishGold;

        public int LongGongUsed(int gameType)
        {
            if (LongGongDay != DateTime.Now.Date) { LongGongDay = DateTime.Now.Date; LongGongEntries.Clear(); }
            int n;
            LongGongEntries.TryGetValue(gameType, out n);
            return n;
        }
        public bool Guest;
        public long Gold;
        public long Diamond;
        public long Pearl;
        public long Score;
        public long Exp;
        public int VipLevel;
        public int Avatar;
        public int MaxMultiple;
        public long CreateTicks;
        public string SessionToken = string.Empty;
        /// <summary>
        /// Bag: item id -> count.
        /// </summary>
        public readonly Dictionary<int, long> Items = new Dictionary<int, long>();
        public readonly List<Mail> Mails = new List<Mail>();
        public readonly HashSet<uint> Friends = new HashSet<uint>();
        /// <summary>
        /// Users who asked to become this user's friend.
        /// </summary>
        public readonly HashSet<uint> FriendApplies = new HashSet<uint>();
        public readonly HashSet<uint> Blacklist = new HashSet<uint>();
        /// <summary>
        /// Daily task progress by task type, rewards taken by task id, huoyue boxes taken.
        /// </summary>
        public readonly Dictionary<int, int> TaskProgress = new Dictionary<int, int>();
        public readonly HashSet<int> TaskRewarded = new HashSet<int>();
        public readonly HashSet<int> HuoyueRewarded = new HashSet<int>();
        public int SignDays;
        public long LastSignTicks;
        public long LastLoginTicks;
        public readonly HashSet<int> LeiJiTaken = new HashSet<int>();
        /// <summary>
        /// Fish caught by type (activities), shots fired.
        /// </summary>
        public readonly Dictionary<int, int> Caught = new Dictionary<int, int>();
        public readonly Dictionary<int, string> ActivityRewardsTaken = new Dictionary<int, string>();
        /// <summary>
        /// Every pay request received; none completes.
        /// </summary>
        public readonly List<string> PayRequests = new List<string>();
        /// <summary>
        /// Customer-service conversation (the user's messages and the desk's answers).
        /// </summary>
        public readonly List<Demo.Common.FriendAndChat.UserChat_Rep> ServiceChat = new List<Demo.Common.FriendAndChat.UserChat_Rep>();

        public void AddItem(int itemId, long count)
        {
            if (itemId == 1) { Gold += count; return; }
            if (itemId == 2) { Pearl += count; return; }
            if (itemId == 3) { Diamond += count; return; }
            long have;
            Items.TryGetValue(itemId, out have);
            Items[itemId] = have + count;
        }

        /// <summary>
        /// Gives every "itemId:num|..." entry of a reward string.
        /// </summary>
        public void AddReward(string reward)
        {
            foreach (Demo.Common.Network.CommonItemNum x in Demo.Lib.ArrayUtil.GetItemList(reward)) AddItem(x.itemId, x.itemNum);
        }

        /// <summary>
        /// The day the daily task progress belongs to; a new day starts it again.
        /// </summary>
        public DateTime TaskDay = DateTime.Now.Date;

        public void EnsureToday()
        {
            if (TaskDay == DateTime.Now.Date) return;
            TaskDay = DateTime.Now.Date;
            TaskProgress.Clear();
            TaskRewarded.Clear();
            HuoyueRewarded.Clear();
        }

        public int Progress(int taskType)
        {
            EnsureToday();
            int n;
            TaskProgress.TryGetValue(taskType, out n);
            return n;
        }

        public void AddProgress(int taskType, int n)
        {
            EnsureToday();
            TaskProgress[taskType] = Progress(taskType) + n;
        }
    }

    public class BigRaceResult
    {
        public int BaseScore, CannonRate, VipRate, FinalScore, Rank, RewardItem;
        public long RewardNum;
    }

    public class Mail
    {
        public int Id;
        public int Type;
        public string Title;
        public string Text;
        public string Items;
        public long CreateTicks;
        public bool Read;
        public bool Received;
    }
}
