// Game server stand-in: the fishing rooms' timed events and the codes that go with them (content
// "events"): a fish tide (206) every tideSeconds; in the boss rooms (4-10) a boss fish (401-405,
// 225 notice) when none has swum for bossSeconds, its time left on 279 -> 280; in the mech-boss
// rooms (4/8) the call window (253 .. 254) after each tide, the horn (255 -> 256, 257) calls the
// mech boss (249, fish 450 and its minions 451 on paths 451-462; a minion hit eats the shot and
// grows, 250; 251 gives the eaten gold back, 252/267 end it); a bounty (268, 270, 269) every
// bountySeconds. The pet room (JuLong 50/51) plays with dragon crystals: 277 -> 278.
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public partial class FishRoom
    {
        public DateTime NextTide = DateTime.MaxValue, NextBoss = DateTime.MaxValue, NextBounty = DateTime.MaxValue;
        public DateTime LastTide = DateTime.MinValue;
        /// <summary>
        /// Mech-boss rooms: the call window's end (MinValue: closed); the mech boss's end (MaxValue: none).
        /// </summary>
        public DateTime CallWindowUntil = DateTime.MinValue, MechBossUntil = DateTime.MaxValue;
        private readonly Dictionary<uint, long> minionGold = new Dictionary<uint, long>();
        /// <summary>
        /// The running bounty (null: none), its end, and each user's catches of its fish.
        /// </summary>
        private List<KeyValuePair<int, int>> bountyNeed;
        private DateTime bountyUntil;
        private readonly Dictionary<uint, Dictionary<int, int>> bountyHave = new Dictionary<uint, Dictionary<int, int>>();

        public bool IsBossRoom { get { return Game.gameType >= 4 && Game.gameType <= 10; } }
        public bool IsMechBossRoom { get { return Game.gameType == 4 || Game.gameType == 8; } }
        public bool IsPetRoom { get { return Game.gameType == 50 || Game.gameType == 51; } }
        private bool HasEvents { get { return !UsesRaceBullets; } }

        /// <summary>
        /// The big prize and head-to-head open at the content's hours ("HH:mm", end "24:00" = midnight):
        /// the refusal's text outside them, else null.
        /// </summary>
        public static string ClosedNow(GameServer server, GameConfigEntry g)
        {
            string start, end;
            if (g.gameType == 300) { start = server.Content.bigRace.startTime; end = server.Content.bigRace.endTime; }
            else if (g.gameType >= 500 && g.gameType <= 503) { start = server.Content.pk2.startTime; end = server.Content.pk2.endTime; }
            else return null;
            TimeSpan now = DateTime.Now.TimeOfDay;
            if (now >= TimeSpan.Parse(start) && now < (end == "24:00" ? TimeSpan.FromDays(1) : TimeSpan.Parse(end))) return null;
            return "开放时间 " + start + "-" + end;
        }

        /// <summary>
        /// The purse a room plays with: dragon crystals in the pet room, gold elsewhere.
        /// </summary>
        public long Purse(Account a)
        {
            if (!IsPetRoom) return a.Gold;
            long n;
            a.Items.TryGetValue(Server.Content.petRoom.crystalItem, out n);
            return n;
        }

        public void AddPurse(Account a, long n)
        {
            if (IsPetRoom) a.AddItem(Server.Content.petRoom.crystalItem, n);
            else a.Gold += n;
        }

        /// <summary>
        /// Seconds since this table's last tide (202's wavePastTime), -1 before the first.
        /// </summary>
        private float WavePastTime()
        {
            return LastTide == DateTime.MinValue ? -1f : (float)(DateTime.Now - LastTide).TotalSeconds;
        }

        /// <summary>
        /// The first player sits at an empty table: the event clocks start.
        /// </summary>
        private void StartEvents()
        {
            FishEventsConfig e = Server.Content.events;
            DateTime now = DateTime.Now;
            if (e == null || !HasEvents) return;
            NextTide = now.AddSeconds(e.tideSeconds);
            NextBoss = IsBossRoom ? now.AddSeconds(e.bossSeconds) : DateTime.MaxValue;
            NextBounty = now.AddSeconds(e.bountySeconds);
            LastTide = DateTime.MinValue;
            CallWindowUntil = DateTime.MinValue;
            MechBossUntil = DateTime.MaxValue;
            minionGold.Clear();
            bountyNeed = null;
            bountyHave.Clear();
        }

        private void EventsTick()
        {
            FishEventsConfig e = Server.Content.events;
            DateTime now = DateTime.Now;
            if (e == null || !HasEvents) return;
            if (now >= NextTide)
            {
                NextTide = now.AddSeconds(e.tideSeconds);
                LastTide = now;
                Broadcast(206, null);
                // the horn may be used once the tide is over (JiXieBossPanel.onCall's tip)
                if (IsMechBossRoom && MechBossUntil == DateTime.MaxValue)
                {
                    CallWindowUntil = now.AddSeconds(e.callWindowSeconds);
                    Broadcast(253, null);
                }
            }
            if (CallWindowUntil != DateTime.MinValue && now >= CallWindowUntil)
            {
                CallWindowUntil = DateTime.MinValue;
                Broadcast(254, null);
            }
            if (now >= MechBossUntil) EndMechBoss();
            if (now >= NextBoss)
            {
                NextBoss = now.AddSeconds(e.bossSeconds);
                if (MechBossUntil == DateTime.MaxValue && !Fish.Values.Any(f => f.Type >= 401 && f.Type <= 405)) SpawnBoss(now);
            }
            if (bountyNeed != null && now >= bountyUntil) bountyNeed = null;
            if (now >= NextBounty)
            {
                NextBounty = now.AddSeconds(e.bountySeconds);
                if (bountyNeed == null) StartBounty(now);
            }
        }

        private LiveFish SpawnOf(int type, int value, int pathId, long now)
        {
            LiveFish f = new LiveFish();
            f.Id = nextFishId++;
            f.Type = type;
            f.Value = value;
            f.PathId = pathId;
            f.StartTicks = now;
            f.EndTicks = now + (long)(FishPath.getPath(pathId).Count * FishPath.PointInterval * TimeSpan.TicksPerSecond);
            Fish[f.Id] = f;
            Broadcast(207, FishMsg(f));
            return f;
        }

        /// <summary>
        /// A boss fish of the content's list, picked by weight, with its notice "name|multiple|award".
        /// </summary>
        public LiveFish SpawnBoss(DateTime at)
        {
            List<BossFishConfig> list = Server.Content.events.bossFish;
            int pick = Server.Rng.Next(Math.Max(1, list.Sum(c => Math.Max(0, c.weight))));
            BossFishConfig cfg = list[0];
            foreach (BossFishConfig c in list)
            {
                if (pick < c.weight) { cfg = c; break; }
                pick -= Math.Max(0, c.weight);
            }
            LiveFish f = SpawnOf(cfg.type, cfg.value, Server.Rng.Next(cfg.pathFrom, cfg.pathTo + 1), at.Ticks);
            FishAppear notice = new FishAppear();
            notice.fishType = cfg.type;
            notice.fishMsg = cfg.name + "|" + cfg.value + "|" + (long)cfg.value * Multiple(MinIndex());
            Broadcast(225, notice);
            Server.Log("   boss fish " + f.Id + " (type " + f.Type + ") at " + Game.gameId + "/" + TableId);
            return f;
        }

        /// <summary>
        /// The horn was blown: the mech boss (450) and its twelve minions (451, paths 451-462) come.
        /// </summary>
        private void StartMechBoss(uint userId)
        {
            MechBossConfig m = Server.Content.events.mechBoss;
            long now = DateTime.Now.Ticks;
            CallWindowUntil = DateTime.MinValue;
            Broadcast(254, null);
            Broadcast(249, null);
            MechBossUntil = DateTime.Now.AddSeconds(m.seconds);
            minionGold.Clear();
            SpawnOf(450, m.bossValue, 401, now);
            for (int path = 451; path <= 462; path++) SpawnOf(451, m.minionValue, path, now);
            Server.Log("   user " + userId + " calls the mech boss at " + Game.gameId + "/" + TableId);
        }

        /// <summary>
        /// The mech boss is caught or its time is up: the gold the minions ate goes back (251), the boss
        /// (252) and its minions (267) go.
        /// </summary>
        private void EndMechBoss()
        {
            MechBossUntil = DateTime.MaxValue;
            List<FishAddGold> back = new List<FishAddGold>();
            foreach (KeyValuePair<uint, long> kv in minionGold)
            {
                Account a = Server.FindAccount(kv.Key);
                if (a == null || kv.Value <= 0) continue;
                a.Gold += kv.Value;
                back.Add(new FishAddGold { userId = kv.Key, gold = kv.Value });
            }
            minionGold.Clear();
            if (back.Count > 0) foreach (Session p in Players) if (p != null) p.SendGameList(251, back);
            foreach (LiveFish f in Fish.Values.Where(f => f.Type >= 450 && f.Type <= 452).ToList()) Fish.Remove(f.Id);
            Broadcast(252, null);
            Broadcast(267, null);
        }

        /// <summary>
        /// While the mech boss is out a minion is not caught: it eats the shot (the shooter's lost gold,
        /// given back when the boss goes) and grows (250).
        /// </summary>
        private bool MinionHit(Session s, LiveFish f, int multiple)
        {
            if (f.Type != 451 && f.Type != 452) return false;
            long had;
            minionGold.TryGetValue(s.Account.Id, out had);
            minionGold[s.Account.Id] = had + multiple;
            f.Type = 452;
            ChangeFish c = new ChangeFish();
            c.userId = s.Account.Id;
            c.fishId = f.Id;
            c.lostGold = multiple;
            Broadcast(250, c);
            return true;
        }

        private void StartBounty(DateTime now)
        {
            BountyConfig b = Server.Content.events.bounty;
            bountyNeed = new List<KeyValuePair<int, int>>();
            foreach (string part in b.requir.Split('|'))
            {
                string[] kv = part.Split(':');
                bountyNeed.Add(new KeyValuePair<int, int>(int.Parse(kv[0]), int.Parse(kv[1])));
            }
            bountyHave.Clear();
            // the client counts LimitSec after its 9 s intro (Window_TaskXuanShang.lateLoad)
            bountyUntil = now.AddSeconds(b.limitSec + 9);
            XuanshangConfigStart start = new XuanshangConfigStart();
            start.XuanshangId = 1;
            start.LimitSec = b.limitSec;
            start.Requir = b.requir;
            Broadcast(268, start);
        }

        /// <summary>
        /// A catch while a bounty runs: the catcher's count and the table's top four (270); the first
        /// to have every fish wins the reward (269) and the bounty ends.
        /// </summary>
        private void BountyCatch(Session s, LiveFish f)
        {
            if (bountyNeed == null || !bountyNeed.Any(n => n.Key == f.Type)) return;
            Dictionary<int, int> have;
            if (!bountyHave.TryGetValue(s.Account.Id, out have)) bountyHave[s.Account.Id] = have = new Dictionary<int, int>();
            int n0;
            have.TryGetValue(f.Type, out n0);
            if (n0 >= bountyNeed.First(n => n.Key == f.Type).Value) return;
            have[f.Type] = n0 + 1;
            XuanshangUpdate u = new XuanshangUpdate();
            u.userId = s.Account.Id;
            u.detail = string.Join("|", bountyNeed.Select(n => n.Key + ":" + (have.ContainsKey(n.Key) ? have[n.Key] : 0)));
            List<KeyValuePair<uint, int>> top = bountyHave.Select(x => new KeyValuePair<uint, int>(x.Key, x.Value.Values.Sum())).OrderByDescending(x => x.Value).ThenBy(x => x.Key).ToList();
            if (top.Count > 0) { u.userId_1 = top[0].Key; u.fishNum_1 = top[0].Value; }
            if (top.Count > 1) { u.userId_2 = top[1].Key; u.fishNum_2 = top[1].Value; }
            if (top.Count > 2) { u.userId_3 = top[2].Key; u.fishNum_3 = top[2].Value; }
            if (top.Count > 3) { u.userId_4 = top[3].Key; u.fishNum_4 = top[3].Value; }
            Broadcast(270, u);
            if (bountyNeed.All(n => have.ContainsKey(n.Key) && have[n.Key] >= n.Value))
            {
                BountyConfig b = Server.Content.events.bounty;
                s.Account.AddItem(b.itemId, b.itemNum);
                XuanshangEnd end = new XuanshangEnd();
                end.userId = s.Account.Id;
                end.itemId = b.itemId;
                end.itemNum = b.itemNum;
                Broadcast(269, end);
                bountyNeed = null;
            }
        }

        /// <summary>
        /// After a catch: the bounty's count; a boss fish caught, the time left of the boss fish still
        /// alive (280); the mech boss caught ends its event.
        /// </summary>
        private void OnCaught(Session s, LiveFish f)
        {
            BountyCatch(s, f);
            if (f.Type == 404 || f.Type == 405) Broadcast(280, BossSecondsLeft());
            if (f.Type == 450 && MechBossUntil != DateTime.MaxValue) EndMechBoss();
        }

        /// <summary>
        /// Seconds the boss fish (404/405) still alive has left; 0 when none is.
        /// </summary>
        private float BossSecondsLeft()
        {
            LiveFish boss = Fish.Values.Where(f => f.Type == 404 || f.Type == 405).OrderByDescending(f => f.EndTicks).FirstOrDefault();
            return boss == null ? 0f : Math.Max(0f, (float)((boss.EndTicks - DateTime.Now.Ticks) / (double)TimeSpan.TicksPerSecond));
        }

        /// <summary>
        /// The codes of these events and of the pet room; false when sec is none of them.
        /// </summary>
        private bool HandleModes(Session s, uint sec, byte[] body)
        {
            Account a = s.Account;
            switch (sec)
            {
                case 255: // blow the mech-boss horn: only in its rooms, while the call window is open
                    {
                        MechBossConfig m = Server.Content.events.mechBoss;
                        if (!IsMechBossRoom || CallWindowUntil == DateTime.MinValue || MechBossUntil != DateTime.MaxValue)
                        {
                            s.SendGame(256, Ok(false, "现在不能召唤"));
                            return true;
                        }
                        if (!UseItem(s, m.hornItem, 256)) return true;
                        UserMessage who = new UserMessage();
                        who.userId = a.Id;
                        Broadcast(257, who);
                        StartMechBoss(a.Id);
                    }
                    return true;
                case 279: // seconds the boss fish (404/405) has left
                    s.SendGame(280, BossSecondsLeft());
                    return true;
                case 277: // pet room: a platinum warhead for dragon crystals; the new count, or -1
                    {
                        PetRoomConfig pet = Server.Content.petRoom;
                        long have;
                        a.Items.TryGetValue(pet.warheadItem, out have);
                        if (!IsPetRoom || have <= 0)
                        {
                            s.SendGame(278, -1L);
                            return true;
                        }
                        a.Items[pet.warheadItem] = have - 1;
                        a.AddItem(pet.crystalItem, pet.exchangeCrystals);
                        s.SendGame(278, Purse(a));
                        s.SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Hall.Bag(a));
                    }
                    return true;
            }
            return false;
        }
    }
}
