// Game server stand-in: more hall features: novice 7-day tasks, profile and nickname, relief gold,
// redeem codes, item use, VIP daily presents, month card (never bought: payment never completes),
// switches the client asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Common.Model;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public static partial class Features
    {
        public const int RenameCardItem = 31;
        public const long ReliefGold = 2000;
        public const int ReliefTimesPerDay = 3;
        public const int ReliefCooldownSeconds = 60;

        /// <summary>
        /// True when cmd was answered here (called by Handle).
        /// </summary>
        public static bool HandleMore(Session s, Message_First_CMD cmd, byte[] body)
        {
            GameServer server = s.Server;
            Account a = s.Account;
            switch (cmd)
            {
                // ------------------------------------------------ novice 7 days: a task a day (content.sevenDayTasks)
                case Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REP, SevenDays(server, a));
                    return true;
                case Message_First_CMD.CMD_TASK_7DAYS_REWARD_REQ:
                    {
                        // only the current day's task: the days before show as run out (Window_NoviceSevenDayPanel.setSevenDayData)
                        Task7days t = SevenDays(server, a).FirstOrDefault(x => !x.status && x.days == x.daysFromReg && x.completeNum >= x.requirNum);
                        ResultResponse rep;
                        if (t.days == 0) rep = FishRoom.Ok(false, "没有可领取的奖励");
                        else
                        {
                            a.SevenDaysTaken.Add(t.days);
                            a.AddReward(t.rewardList);
                            rep = FishRoom.Ok(true, t.rewardList);
                            rep.reasonCode = t.days;
                        }
                        s.Send(Message_First_CMD.CMD_TASK_7DAYS_REWARD_REP, rep);
                        s.SendList(Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REP, SevenDays(server, a));
                        if (rep.isSuccessed) SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ profile
                case Message_First_CMD.CMD_UPDATE_HEAD_PIC_NICK_REQ:
                    {
                        ChangeUserInfo_REQ req = Wire.Read<ChangeUserInfo_REQ>(body);
                        BindPhone_REP rep = new BindPhone_REP();
                        string nick = (req.nick ?? string.Empty).Trim();
                        if (req.picid > 12 && a.VipLevel < 1) rep.reason = "VIP1才能使用该头像";
                        else if (nick.Length > 0 && nick != a.Nick && server.FindAccount(nick) != null) rep.reason = "昵称已被使用";
                        else
                        {
                            if (nick.Length > 0) a.Nick = nick;
                            a.Avatar = (int)req.picid;
                            if (!string.IsNullOrEmpty(req.Sex)) a.Sex = req.Sex;
                            rep.isSuccessed = 1;
                            rep.reason = "修改成功";
                        }
                        s.Send(Message_First_CMD.CMD_UPDATE_HEAD_PIC_NICK_REP, rep);
                        s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
                    }
                    return true;
                case Message_First_CMD.CMD_UPDATE_NICK_PSW_REQ:
                case Message_First_CMD.CMD_UPDATE_NICK_REQ:
                    {
                        // A new nickname takes a rename card (item 31); with a password it must be the account's.
                        string nick, pwd = null;
                        if (cmd == Message_First_CMD.CMD_UPDATE_NICK_PSW_REQ)
                        {
                            SUpdate_Nick_PSW req = Wire.Read<SUpdate_Nick_PSW>(body);
                            nick = req.nick;
                            pwd = req.PSW;
                        }
                        else nick = Wire.Read<SUpdate_Nick>(body).nick;
                        nick = (nick ?? string.Empty).Trim();
                        long cards;
                        a.Items.TryGetValue(RenameCardItem, out cards);
                        ResultResponse rep;
                        if (nick.Length == 0) rep = FishRoom.Ok(false, "昵称不能为空");
                        else if (server.FindAccount(nick) != null && nick != a.Nick) rep = FishRoom.Ok(false, "昵称已被使用");
                        else if (pwd != null && pwd != a.Password) rep = FishRoom.Ok(false, "密码错误");
                        else if (cards <= 0) rep = FishRoom.Ok(false, "改名卡不足");
                        else
                        {
                            a.Items[RenameCardItem] = cards - 1;
                            a.Nick = nick;
                            rep = FishRoom.Ok(true, "修改成功");
                        }
                        s.Send(cmd == Message_First_CMD.CMD_UPDATE_NICK_PSW_REQ ? Message_First_CMD.CMD_UPDATE_NICK_PSW_REP : Message_First_CMD.CMD_UPDATE_NICK_REP, rep);
                        if (rep.isSuccessed) SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ relief gold: 0 asks, 1 takes
                case Message_First_CMD.CMD_GAME_LIFEGOLD_REQ:
                    {
                        // Out of gold: ReliefGold up to ReliefTimesPerDay times a day, ReliefCooldownSeconds apart.
                        // A reply that gives nothing names the amount waiting (rewardGold) and the seconds
                        // until it can be taken (0 = now); rewardGold 0 means none: remainTimes 0 = used
                        // up, -1 = come back tomorrow, more = not needed (gold left).
                        int type = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        if (a.ReliefDay != DateTime.Now.Date) { a.ReliefDay = DateTime.Now.Date; a.ReliefTaken = 0; }
                        LifeGoldRep rep = new LifeGoldRep();
                        int wait = a.LastReliefTicks == 0 ? 0 : Math.Max(0, ReliefCooldownSeconds - (int)((DateTime.Now.Ticks - a.LastReliefTicks) / TimeSpan.TicksPerSecond));
                        int left = ReliefTimesPerDay - a.ReliefTaken;
                        if (type == 1 && a.Gold <= 0 && left > 0 && wait == 0)
                        {
                            a.Gold += ReliefGold;
                            a.ReliefTaken++;
                            a.LastReliefTicks = DateTime.Now.Ticks;
                            rep.result = true;
                            rep.rewardGold = ReliefGold;
                            rep.remainTimes = left - 1;
                            rep.remainSec = 0;
                        }
                        else if (a.Gold <= 0 && left > 0)
                        {
                            rep.result = false;
                            rep.rewardGold = ReliefGold;
                            rep.remainTimes = left;
                            rep.remainSec = wait;
                        }
                        else
                        {
                            rep.result = false;
                            rep.rewardGold = 0;
                            rep.remainTimes = a.Gold > 0 ? Math.Max(1, left) : -1;
                            rep.remainSec = 0;
                        }
                        s.Send(Message_First_CMD.CMD_GAME_LIFEGOLD_REP, rep);
                        if (rep.result) s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
                    }
                    return true;

                // ------------------------------------------------ redeem code
                case Message_First_CMD.CMD_CDKEY_REQ:
                    {
                        string code = (Wire.Read<CDkey>(body).cdkey ?? string.Empty).Trim();
                        string reward;
                        ResultResponse rep;
                        if (server.Content.cdkeys == null || !server.Content.cdkeys.TryGetValue(code, out reward)) rep = FishRoom.Ok(false, "兑换码无效");
                        else if (a.UsedCdkeys.Contains(code)) rep = FishRoom.Ok(false, "兑换码已使用");
                        else
                        {
                            a.UsedCdkeys.Add(code);
                            a.AddReward(reward);
                            rep = FishRoom.Ok(true, "兑换成功");
                        }
                        s.Send(Message_First_CMD.CMD_CDKEY_REP, rep);
                        if (rep.isSuccessed) SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ use an item from the bag
                case Message_First_CMD.CMD_ITEM_USE_REQ:
                    {
                        CommonItemNum req = Wire.Read<CommonItemNum>(body);
                        long have;
                        a.Items.TryGetValue(req.itemId, out have);
                        long n = Math.Max(1, req.itemNum);
                        UseItemRep rep = new UseItemRep();
                        rep.itemId = req.itemId;
                        rep.itemNum = n;
                        ItemEntry item = server.Content.items.FirstOrDefault(x => x.ID == req.itemId);
                        if (item == null || item.UseType == 0) rep.reason = "该物品不能使用";
                        else if (have < n) rep.reason = "物品数量不足";
                        else
                        {
                            a.Items[req.itemId] = have - n;
                            rep.result = true;
                            rep.reason = "使用成功";
                        }
                        s.Send(Message_First_CMD.CMD_ITEM_USE_REP, rep);
                        if (rep.result) SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ VIP and month card
                case Message_First_CMD.CMD_VIP_DAILYPRESENTS_REQ:
                    {
                        VipEntry v = server.Content.vip.FirstOrDefault(x => x.vipLevel == a.VipLevel);
                        bool today = a.LastVipPresentTicks != 0 && new DateTime(a.LastVipPresentTicks).Date == DateTime.Now.Date;
                        ResultResponse rep;
                        if (a.VipLevel < 1 || v == null) rep = FishRoom.Ok(false, "VIP1才能领取");
                        else if (today) rep = FishRoom.Ok(false, "今天已经领取过了");
                        else
                        {
                            a.LastVipPresentTicks = DateTime.Now.Ticks;
                            a.AddReward(v.vipPresents);
                            rep = FishRoom.Ok(true, v.vipPresents);
                        }
                        s.Send(Message_First_CMD.CMD_VIP_DAILYPRESENTS_REP, rep);
                        if (rep.isSuccessed) SendPurse(s);
                    }
                    return true;
                case Message_First_CMD.CMD_MONTHCARD_STATUS_REQ:
                    s.Send(Message_First_CMD.CMD_MONTHCARD_STATUS_REP, Hall.OtherInfo(a));
                    return true;
                case Message_First_CMD.CMD_MONTHCARD_GETREWARD_REQ:
                    s.Send(Message_First_CMD.CMD_MONTHCARD_GETREWARD_REP, FishRoom.Ok(false, "您还没有月卡"));
                    return true;

                // ------------------------------------------------ DaJiang (big prize)
                case Message_First_CMD.CMD_BIGRACE_BASEINFO_REQ:
                    {
                        GameConfigEntry g = server.GameByType((int)GameType.DaJiang);
                        Account top = server.Accounts.Values.OrderByDescending(x => x.BigRaceBest).FirstOrDefault();
                        BigRaceBaseInfo info = new BigRaceBaseInfo();
                        info.score = a.BigRaceBest;
                        info.rank = 1 + server.Accounts.Values.Count(x => x != a && x.BigRaceBest > a.BigRaceBest);
                        info.newMatch = a.LastBigRace == null;
                        info.matchCost = g != null ? (int)g.signupGold : 0;
                        info.weekWinnerScore = top != null ? top.BigRaceBest : 0;
                        info.BRIsDayReward = false;
                        info.weekWinnerNick = top != null && top.BigRaceBest > 0 ? top.Nick : string.Empty;
                        info.startTime = server.Content.bigRace.startTime;
                        info.endTime = server.Content.bigRace.endTime;
                        s.Send(Message_First_CMD.CMD_BIGRACE_BASEINFO_REP1, info);
                        s.SendList(Message_First_CMD.CMD_BIGRACE_BASEINFO_REP2, server.Content.bigRace.rewards.Select(x =>
                            new BigRaceBaseInfo2 { rankBegin = x.rankBegin, rankEnd = x.rankEnd, itemId = x.itemId, itemNum = x.itemNum }));
                    }
                    return true;
                case Message_First_CMD.CMD_BIGRACE_FINISHINFO_REQ:
                    {
                        BigRaceResult r = a.LastBigRace ?? new BigRaceResult();
                        BigRaceFinishInfo info = new BigRaceFinishInfo();
                        info.baseScore = r.BaseScore;
                        info.cannonRate = r.CannonRate;
                        info.vipRate = r.VipRate;
                        info.resetRate = 0;
                        info.finalScore = r.FinalScore;
                        info.maxScore = a.BigRaceBest;
                        info.rank = r.Rank;
                        info.itemId = r.RewardItem;
                        info.ItemNum = (int)r.RewardNum;
                        info.endTime = server.Content.bigRace.endTime;
                        s.Send(Message_First_CMD.CMD_BIGRACE_FINISHINFO_REP, info);
                        s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
                    }
                    return true;

                // ------------------------------------------------ today's rankings: exp, fish caught (totals: no day counts kept)
                case Message_First_CMD.CMD_RANK_TODAY_REQ:
                    s.SendList(Message_First_CMD.CMD_RANK_TODAY_EXP_REP, Ranking(server, x => x.Exp));
                    s.SendList(Message_First_CMD.CMD_RANK_TODAY_FISH_REP, Ranking(server, x => x.CatchCount));
                    return true;

                // ------------------------------------------------ forge (1000 and up): gold always works; gems and materials
                // work with the catalyst, without it at the content's chance (forgeChance %)
                case Message_First_CMD.CMD_MULTIPLE1000_CONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_MULTIPLE1000_CONFIG_REP, ForgeConfig(server));
                    return true;
                case Message_First_CMD.CMD_MULTIPLE1000_GOLDBUY_REQ:
                case Message_First_CMD.CMD_MULTIPLE1000_CAILIAOBUY_REQ:
                    {
                        bool gold = cmd == Message_First_CMD.CMD_MULTIPLE1000_GOLDBUY_REQ;
                        bool catalyst = !gold && body.Length >= 4 && BitConverter.ToInt32(body, 0) == 1;
                        CannonMultiple1000 c = ForgeConfig(server).FirstOrDefault(x => x.Pre == a.MaxMultiple);
                        List<string> need = new List<string>();
                        if (!gold)
                        {
                            need.Add("3:" + c.NeedZuanshi);
                            if (c.Multiple != 0) need.AddRange(c.NeedCaiLiao.Split('|'));
                            if (catalyst) need.Add(c.DefiniteSucCost);
                        }
                        BuyMultiple1000Rep rep = new BuyMultiple1000Rep();
                        rep.failReward = string.Empty;
                        if (c.Multiple == 0) rep.reason = "已是最高炮倍";
                        else if (gold && a.Gold < c.CostGold) rep.reason = "金币不足";
                        else if (need.Any(n => Have(a, n) < long.Parse(n.Split(':')[1]))) rep.reason = "材料不足";
                        else
                        {
                            if (gold) a.Gold -= c.CostGold;
                            foreach (string n in need) Take(a, n);
                            if (gold || catalyst || forgeRandom.Next(100) < server.Content.forgeChance)
                            {
                                a.MaxMultiple = c.Multiple;
                                rep.result = c.Multiple;
                                rep.reason = "锻造成功";
                            }
                            else rep.reason = "锻造失败";
                        }
                        s.Send(gold ? Message_First_CMD.CMD_MULTIPLE1000_GOLDBUY_REP : Message_First_CMD.CMD_MULTIPLE1000_CAILIAOBUY_REP, rep);
                        SendPurse(s);
                        s.Send(Message_First_CMD.CMD_GET_USERMULTIPLE_REP, a.MaxMultiple);
                    }
                    return true;

                // ------------------------------------------------ switches and notes
                case Message_First_CMD.CMD_GET_USERACTION_REQ:
                    s.Send(Message_First_CMD.CMD_GET_USERACTION_REP, server.Content.userActionReport);
                    return true;
                case Message_First_CMD.CMD_XIAOYOUXI_STATUS_REQ:
                    s.SendList(Message_First_CMD.CMD_XIAOYOUXI_STATUS_REP, server.Content.games.Where(g => g.gameType >= 10000).Select(g => g.gameType));
                    return true;
                case Message_First_CMD.CMD_SET_REFERRALS:
                    a.Referrer = body.Length >= 4 ? BitConverter.ToUInt32(body, 0) : 0;
                    return true;
                case Message_First_CMD.CMD_USERGUIDE_REQ:
                    a.GuideDone = true;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The forge steps: each multiple of the content file from 2000 on, reached from the one before
        /// it (from 1000), for 100 x multiple gold, or multiple / 10 diamonds and multiple / 1000 of
        /// each material (dragon scale 16, dragon bone 17); as many dragon crystals (15) make it sure.
        /// </summary>
        public static List<CannonMultiple1000> ForgeConfig(GameServer server)
        {
            int[] m = server.Content.cannonMultiples;
            List<CannonMultiple1000> list = new List<CannonMultiple1000>();
            for (int i = 1; i < m.Length; i++)
            {
                if (m[i - 1] < 1000) continue;
                int k = Math.Max(1, m[i] / 1000);
                CannonMultiple1000 c = new CannonMultiple1000();
                c.Multiple = m[i];
                c.Pre = m[i - 1];
                c.Next = m[Math.Min(m.Length - 1, i + 1)];
                c.NeedZuanshi = UnlockCost(m[i]);
                c.CostGold = m[i] * 100;
                c.NeedCaiLiao = "16:" + k + "|17:" + k;
                c.DefiniteSucCost = "15:" + k;
                list.Add(c);
            }
            return list;
        }

        // "id:n" of the purse (3 diamonds) or the bag
        static long Have(Account a, string idNum)
        {
            int id = int.Parse(idNum.Split(':')[0]);
            if (id == 3) return a.Diamond;
            long have;
            a.Items.TryGetValue(id, out have);
            return have;
        }

        static void Take(Account a, string idNum)
        {
            string[] kv = idNum.Split(':');
            a.AddItem(int.Parse(kv[0]), -long.Parse(kv[1]));
        }

        static readonly Random forgeRandom = new Random();

        /// <summary>The first 20 accounts with some value, best first.</summary>
        public static List<RankToday> Ranking(GameServer server, Func<Account, long> value)
        {
            List<RankToday> list = new List<RankToday>();
            foreach (Account o in server.Accounts.Values.Where(x => value(x) > 0).OrderByDescending(value).ThenBy(x => x.Id).Take(20))
            {
                RankToday r = new RankToday();
                r.rank = list.Count + 1;
                r.userId = o.Id;
                r.nick = o.Nick;
                r.vipLevel = o.VipLevel;
                r.headImg = o.Avatar;
                r.value = value(o);
                list.Add(r);
            }
            return list;
        }

        public static List<Task7days> SevenDays(GameServer server, Account a)
        {
            int fromReg = (int)(DateTime.Now.Date - new DateTime(a.CreateTicks).Date).TotalDays + 1;
            List<Task7days> list = new List<Task7days>();
            // after the seventh day none: the hall hides the button (Window_NoviceSevenDayPanel.setData)
            if (fromReg > 7) return list;
            for (int d = 1; d <= 7; d++)
            {
                Task7days t = server.Content.sevenDayTasks[d - 1];
                t.days = d;
                t.daysFromReg = fromReg;
                t.completeNum = Math.Min(t.requirNum, a.CatchCount);
                t.status = a.SevenDaysTaken.Contains(d);
                t.taskDate = new DateTimeOffset(new DateTime(a.CreateTicks).Date.AddDays(d - 1)).ToUnixTimeSeconds();
                list.Add(t);
            }
            return list;
        }
    }
}
