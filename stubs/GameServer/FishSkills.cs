// Game server stand-in: the fishing room's items and extras. Warheads (94, 99-102: arm with 244, fire at
// a gold fish with 247; pays the warhead's WorthGold), summon (98: a gold fish's summoned form, type + 400),
// power locks (103/104: the lock costs and pays 2x/3x), chain catches (eel 300 takes fish with it, the
// special small fish 301-304 take every fish of their kind), drops, the energy cannon, cannons and
// skins, and the newbie guide's kills (258/275).
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Buyu.Network;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public partial class FishRoom
    {
        public const int ChainFish = 8;

        /// <summary>
        /// The extra in-room requests; false when sec is not one of them.
        /// </summary>
        private bool HandleSkill(Session s, uint sec, byte[] body)
        {
            FishSeat seat = s.Seat;
            Account a = s.Account;
            switch (sec)
            {
                case 244: // arm a warhead (its item id): the user must have one
                    {
                        int type = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        long have;
                        a.Items.TryGetValue(type, out have);
                        if (DanTouIndex(type) < 0 || have <= 0)
                        {
                            seat.ReadyDanTou = 0;
                            s.SendGame(245, Ok(false, "道具不足"));
                        }
                        else
                        {
                            seat.ReadyDanTou = type;
                            s.SendGame(245, Ok(true, string.Empty));
                        }
                    }
                    return true;
                case 247: // fire the armed warhead at a gold fish (types 200-299)
                    {
                        DanTouCatchFish req = Wire.Read<DanTouCatchFish>(body);
                        LiveFish f;
                        long have;
                        a.Items.TryGetValue(req.dantouType, out have);
                        if (req.dantouType != seat.ReadyDanTou || have <= 0 || !Fish.TryGetValue(req.fishId, out f) || f.Type < 200 || f.Type >= 300)
                        {
                            s.SendGame(248, Ok(false, "请点击黄金鱼使用"));
                            return true;
                        }
                        a.Items[req.dantouType] = have - 1;
                        a.SkillUses++;
                        seat.ReadyDanTou = 0;
                        s.SendGame(248, Ok(true, string.Empty));
                        DanTouCatchFish shot = new DanTouCatchFish();
                        shot.userId = a.Id;
                        shot.fishId = f.Id;
                        shot.dantouType = DanTouIndex(req.dantouType);
                        Broadcast(246, shot);
                        ItemEntry item = Server.Content.items.FirstOrDefault(x => x.ID == req.dantouType);
                        long gold = item != null ? item.WorthGold : 0;
                        SkillCatchFishList list = new SkillCatchFishList();
                        list.type = 4;
                        list.fishId = f.Id;
                        list.totalGold = gold;
                        list.dantouMul = 1;
                        list.catchFishes = new int[SkillCatchFishList.MaxFishes];
                        for (int i = 0; i < list.catchFishes.Length; i++) list.catchFishes[i] = -1;
                        Broadcast(239, list);
                        PayCatch(s, new List<LiveFish> { f }, new List<long> { gold });
                    }
                    return true;
                case 236: // summon (item 98): a gold fish of the room's kinds comes as its summoned form
                    if (UseItem(s, 98, 237))
                    {
                        UserMessage m = new UserMessage();
                        m.userId = a.Id;
                        Broadcast(238, m);
                        List<FishConfig> gold = Server.Content.fish.Where(c => c.type >= 200 && c.type < 300
                            && Enum.IsDefined(typeof(FishType), c.type + 400)).ToList();
                        if (gold.Count > 0)
                        {
                            FishConfig cfg = gold[Server.Rng.Next(gold.Count)];
                            LiveFish nf = SpawnAs(cfg, cfg.type + 400, DateTime.Now.Ticks);
                            Broadcast(207, FishMsg(nf));
                        }
                    }
                    return true;
                case 264: // change the cannon skin: one the user owns, or 0 for none
                    {
                        int skinId = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        if (skinId != 0 && !a.Skins.Contains(skinId))
                        {
                            s.SendGame(265, Ok(false, "没有这个皮肤"));
                            return true;
                        }
                        a.SkinId = skinId;
                        s.SendGame(265, Ok(true, string.Empty));
                        Broadcast(266, new UserSkin { userId = a.Id, skinId = skinId });
                    }
                    return true;
                case 258: // newbie guide: its own fish (a local id) was shot; the guide's kills pay once each
                case 275: // newbie guide: its warhead killed the gold fish
                    {
                        NewbieGuideConfig ng = Server.Content.newbieGuide;
                        long gold = 0;
                        if (sec == 258 && a.NewbieKills < ng.fishGold.Length) gold = ng.fishGold[a.NewbieKills++];
                        else if (sec == 275 && !a.NewbieBossPaid) { a.NewbieBossPaid = true; gold = ng.bossGold; }
                        a.Gold += gold;
                        s.SendGame(sec + 1, gold);
                        s.SendGame(500, Hall.SelfInfo(a));
                    }
                    return true;
            }
            return false;
        }

        /// <summary>
        /// DanTou.Show's warhead index (246) of a warhead item: 94 -> 0, 99-102 -> 1-4; -1 for others.
        /// </summary>
        public static int DanTouIndex(int itemId)
        {
            if (itemId == 94) return 0;
            if (itemId >= 99 && itemId <= 102) return itemId - 98;
            return -1;
        }

        /// <summary>
        /// The cost factor of a shot under a power lock (Pao.SendFireCMD: 103 x2, 104 x3), once a
        /// fish is locked with it (222 sets the client's flags).
        /// </summary>
        private static int LockFactor(FishSeat seat)
        {
            return seat.LockFishId < 0 ? 1 : seat.LockType == 104 ? 3 : seat.LockType == 103 ? 2 : 1;
        }

        /// <summary>
        /// The fish a catch of f takes with it: the eel (300) up to ChainFish others (239 type 2), a
        /// special small fish (301-304) every fish of its kind (type - 301, 239 type 3); else none.
        /// </summary>
        private List<LiveFish> ChainOf(LiveFish f, out int chainType)
        {
            chainType = 0;
            if (f.Type == 300) chainType = 2;
            else if (f.Type >= 301 && f.Type <= 304) chainType = 3;
            if (chainType == 0) return new List<LiveFish>();
            int kind = f.Type == 300 ? -1 : f.Type - 301;
            return Fish.Values.Where(x => x.Id != f.Id && (kind < 0 || x.Type == kind))
                .Take(Math.Min(ChainFish, CMDSCatchFishGroup.MaxFishes - 1)).ToList();
        }

        /// <summary>
        /// Pays s for the fish (gold[i] each, their drops added), counts the catches, tells the
        /// table (219) and turns the energy cannon on after every energyCannon.catches catches.
        /// </summary>
        private void PayCatch(Session s, List<LiveFish> caught, List<long> gold)
        {
            Account a = s.Account;
            CMDSCatchFishGroup g = new CMDSCatchFishGroup();
            g.userId = a.Id;
            g.fishes = new CatchFish[CMDSCatchFishGroup.MaxFishes];
            bool items = false;
            for (int i = 0; i < caught.Count && g.count < CMDSCatchFishGroup.MaxFishes; i++)
            {
                LiveFish f = caught[i];
                Fish.Remove(f.Id);
                if (UsesRaceBullets) s.Seat.Jifen += gold[i];   // race score, not gold
                else AddPurse(a, gold[i]);
                a.Score += f.Value;
                a.AddProgress(1, 1);
                a.CatchCount++;
                if (f.Type >= 200) a.GoldCatchCount++;
                int have;
                a.Caught.TryGetValue(f.Type, out have);
                a.Caught[f.Type] = have + 1;
                CatchFish c = new CatchFish();
                c.fishId = f.Id;
                c.fishType = f.Type;
                c.catchGold = gold[i];
                c.drops = new CatchFishDrop[CatchFish.MaxDrops];
                int n = 0;
                FishConfig cfg = Server.Content.fish.FirstOrDefault(x => x.type == f.Type || x.type + 400 == f.Type);
                foreach (CommonItemNum d in Demo.Lib.ArrayUtil.GetItemList(cfg != null ? cfg.drops : null))
                {
                    if (n >= CatchFish.MaxDrops) break;
                    c.drops[n].dropId = d.itemId;
                    c.drops[n].dropCount = (int)d.itemNum;
                    a.AddItem(c.drops[n].dropId, c.drops[n].dropCount);
                    items |= c.drops[n].dropId > 3;
                    n++;
                }
                g.fishes[g.count++] = c;
                s.Seat.Catches++;
            }
            g.userScore = Purse(a);
            g.userDiamond = a.Diamond;
            Broadcast(219, g);
            for (int i = 0; i < g.count; i++)
            {
                Pushes.Caught(Server, a, caught[i].Type, gold[i]);
                OnCaught(s, caught[i]);
                Caijin.Caught(s, caught[i], gold[i]);
            }
            if (items) s.SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Hall.Bag(a));
            EnergyCannonConfig e = Server.Content.energyCannon;
            if (e != null && e.catches > 0 && s.Seat.Catches >= e.catches && s.Seat.EnergyUntil == DateTime.MaxValue)
            {
                s.Seat.Catches = 0;
                s.Seat.EnergyUntil = DateTime.Now.AddSeconds(e.seconds);
                Broadcast(220, new ReportChangeEnergyCannon { userId = a.Id, energyCannon = 1 });
            }
        }

        /// <summary>
        /// Timer: turns off energy cannons whose time is up.
        /// </summary>
        private void EnergyTick()
        {
            foreach (Session p in Players)
            {
                if (p == null || p.Seat.EnergyUntil > DateTime.Now) continue;
                p.Seat.EnergyUntil = DateTime.MaxValue;
                Broadcast(220, new ReportChangeEnergyCannon { userId = p.Account.Id, energyCannon = 0 });
            }
        }

        /// <summary>
        /// On sitting down: s's skins (261), every seat's skin in use (262), s's skin to the others (263).
        /// </summary>
        private void SendSkins(Session s)
        {
            s.SendGameList(261, s.Account.Skins.Select(id => new UserSkin { userId = s.Account.Id, skinId = id }));
            List<UserSkin> used = new List<UserSkin>();
            foreach (Session p in Players) if (p != null) used.Add(new UserSkin { userId = p.Account.Id, skinId = p.Account.SkinId });
            s.SendGameList(262, used);
            foreach (Session p in Players) if (p != null && p != s) p.SendGame(263, new UserSkin { userId = s.Account.Id, skinId = s.Account.SkinId });
        }
    }

    public static partial class Features
    {
        /// <summary>
        /// The cannon list of the content file, each with its four (empty) merge materials.
        /// </summary>
        public static List<CannonBaseConfig> CannonConfig(GameServer server)
        {
            List<CannonBaseConfig> list = new List<CannonBaseConfig>();
            foreach (CannonBaseConfig c in server.Content.cannons ?? new List<CannonBaseConfig>())
            {
                CannonBaseConfig x = c;
                x.sccs = new SynCannonConfig[4];
                list.Add(x);
            }
            return list;
        }

        /// <summary>
        /// A purse changed by a hall request while the user sits at a table: the table's seats show
        /// it from the room's own push (500).
        /// </summary>
        public static void TellRoom(Session s)
        {
            if (s.Room != null && s.Seat != null) s.Room.Broadcast(500, Hall.SelfInfo(s.Account));
        }

        public static List<UserCannonInfo> OwnedCannons(Account a)
        {
            return a.Cannons.Select(p => new UserCannonInfo { cannonId = p.Key, limitTime = p.Value }).ToList();
        }

        /// <summary>
        /// Buys a cannon of the list for its NoLimitWorth diamonds; it pays its NoLimitReward gold.
        /// </summary>
        public static void BuyCannon(Session s, int cannonId)
        {
            Account a = s.Account;
            CannonBaseConfig c = CannonConfig(s.Server).FirstOrDefault(x => x.cannonId == cannonId);
            string why = null;
            if (c.cannonId == 0 || c.NoLimitWorth <= 0) why = "炮台不存在";
            else if (a.Cannons.ContainsKey(cannonId) && a.Cannons[cannonId] == 0) why = "已拥有该炮台";
            else if (a.Diamond < c.NoLimitWorth) why = "钻石不足";
            if (why != null)
            {
                s.Send(Message_First_CMD.CMD_BUY_NOLIMITCANNON_REP, FishRoom.Ok(false, why));
                return;
            }
            a.Diamond -= c.NoLimitWorth;
            a.Gold += c.NoLimitReward;
            a.Cannons[cannonId] = 0;
            s.Send(Message_First_CMD.CMD_BUY_NOLIMITCANNON_REP, FishRoom.Ok(true, "购买成功"));
            TellRoom(s);
        }
    }
}
