// Game server stand-in: more hall features: dragon crystal, treasure draw (DuoBao), the exchange
// goods, composing, giving an item to a player, the tomorrow gift, titles, the lucky-bag timer, and
// the progress pushes of daily tasks and activities.
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Common.Model;
using Demo.Common.Network;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public static partial class Features
    {
        /// <summary>
        /// More pushes after a login (what nothing requests).
        /// </summary>
        public static void AfterLoginExtra(Session s)
        {
            Account a = s.Account;
            GameServer server = s.Server;
            s.Send(Message_First_CMD.CMD_LONGJING_REMIAN_REP, a.SentCrystals = Crystals(server, a));
            s.SendList(Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REP, SevenDays(server, a));
            s.Send(Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP, Tomorrow(server, a));
            EnsureTitles(server, a);
            s.SendList(Message_First_CMD.CMD_TITLE_CONFIG_REP, TitleList(server));
            s.SendList(Message_First_CMD.CMD_TITLE_USERINFO_REP, a.Titles.Select(kv => new UserTitleInfo { titleId = kv.Key, limitTime = kv.Value }));
            // the title in use, after the user's info (its handler puts it on the role)
            s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
            s.Send(Message_First_CMD.CMD_TITLE_USER_NOW_USE_REP, a.TitleId);
            // The lucky bag is offered for luckyBagSeconds from the account's first day (the
            // client opens it and counts down; -1 closes it).
            long left = server.Content.luckyBagSeconds - (DateTime.Now.Ticks - a.CreateTicks) / TimeSpan.TicksPerSecond;
            s.Send(Message_First_CMD.CMD_XINGYUNFUDAI_REMAINTIME_REP, left > 0 ? left : -1L);
            // what the client now shows (the lists come fresh with its next requests)
            a.SentTaskProgress.Clear();
            foreach (DailyTaskEntry t in server.Content.dailyTasks) a.SentTaskProgress[t.taskId] = a.Progress(t.taskType);
            a.SentActivityProgress.Clear();
            foreach (JObject act in server.Content.activities) a.SentActivityProgress[(int)act["id"]] = ActivityProgress(a, act);
        }

        // the dragon crystals: the bag's petRoom.crystalItem
        static long Crystals(GameServer server, Account a)
        {
            long n;
            a.Items.TryGetValue(server.Content.petRoom.crystalItem, out n);
            return n;
        }

        /// <summary>
        /// After each package of the user: daily-task and activity progress, then the dragon crystals
        /// (a wheel task can pay them), that changed (CMD_DAILYTASK_COMPLETE,
        /// CMD_ACTIVITY_USER_PROGRESS_UPD, CMD_LONGJING_REMIAN_REP).
        /// </summary>
        public static void AfterPacket(Session s)
        {
            Account a = s.Account;
            if (a == null) return;
            GameServer server = s.Server;
            foreach (DailyTaskEntry t in server.Content.dailyTasks)
            {
                int now = Math.Min(t.requirNum, a.Progress(t.taskType)), sent;
                if (a.SentTaskProgress.TryGetValue(t.taskId, out sent) && sent == now) continue;
                a.SentTaskProgress[t.taskId] = now;
                s.Send(Message_First_CMD.CMD_DAILYTASK_COMPLETE, new DailyTaskNewComplete { taskId = t.taskId, completeNum = now });
            }
            foreach (JObject act in server.Content.activities)
            {
                int id = (int)act["id"], now = ActivityProgress(a, act), sent;
                if (a.SentActivityProgress.TryGetValue(id, out sent) && sent == now) continue;
                a.SentActivityProgress[id] = now;
                if ((int)act["activityType"] == 11 && PayLotteryTasks(a, act)) SendPurse(s);
                JObject user = ActivityUser(a, act);
                if ((int)act["activityType"] != 11) s.Send(Message_First_CMD.CMD_ACTIVITY_USER_PROGRESS_UPD, user.ToString(Formatting.None));
                else
                {
                    // the lottery's progress comes one task at a time (LotteryModel.SetProgressData)
                    foreach (JObject t in user["config"])
                    {
                        t["id"] = id;
                        s.Send(Message_First_CMD.CMD_ACTIVITY_USER_PROGRESS_UPD, t.ToString(Formatting.None));
                    }
                }
            }
            long crystals = Crystals(server, a);
            if (crystals != a.SentCrystals) s.Send(Message_First_CMD.CMD_LONGJING_REMIAN_REP, a.SentCrystals = crystals);
        }

        /// <summary>
        /// True when cmd was answered here (called by Handle).
        /// </summary>
        public static bool HandleExtra(Session s, Message_First_CMD cmd, byte[] body)
        {
            GameServer server = s.Server;
            Account a = s.Account;
            Content c = server.Content;
            switch (cmd)
            {
                // ------------------------------------------------ dragon crystal (the bag's petRoom.crystalItem):
                // exchangeCrystals make one platinum warhead (Window_ForgePao.OnBtuGuidedMissile, MoJingModel.BaiJinDaoDanItemId)
                case Message_First_CMD.CMD_LONGJING_REMIAN_REQ:
                    s.Send(Message_First_CMD.CMD_LONGJING_REMIAN_REP, a.SentCrystals = Crystals(server, a));
                    return true;
                case Message_First_CMD.CMD_LONGJING_TO_DAODAN_REQ:
                    if (Crystals(server, a) < c.petRoom.exchangeCrystals) s.Send(Message_First_CMD.CMD_LONGJING_TO_DAODAN_REP, FishRoom.Ok(false, "龙晶不足"));
                    else
                    {
                        a.AddItem(c.petRoom.crystalItem, -c.petRoom.exchangeCrystals);
                        a.AddItem(MoJingModel.BaiJinDaoDanItemId, 1);
                        s.Send(Message_First_CMD.CMD_LONGJING_TO_DAODAN_REP, FishRoom.Ok(true, "兑换成功"));
                    }
                    return true;

                // ------------------------------------------------ treasure draw: a pool of the prizes, each drawn once
                // until the pool is reset; a draw costs duobao.cost and earns a point (chouJiang.cs)
                case Message_First_CMD.CMD_DUOBAO_PRIZECONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_DUOBAO_PRIZECONFIG_REP, c.duobao.prizes.Select(p => new DuoBaoDetailConfig { prizeId = p.prizeId, itemId = p.itemId, itemNum = p.itemNum, prizeName = p.prizeName }));
                    return true;
                case Message_First_CMD.CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP, c.duobao.baijinPrizes.Select(p => new DuoBaoBaijinDetailConfig { prizeId = p.prizeId, itemId = p.itemId, itemNum = p.itemNum, prizeName = p.prizeName }));
                    return true;
                case Message_First_CMD.CMD_DUOBAO_RESETPOOL_REQ:
                    {
                        // 0 reads the pool, 1 fills it again
                        if (a.DuoBaoPool == null || (body.Length >= 4 && BitConverter.ToInt32(body, 0) == 1)) a.DuoBaoPool = c.duobao.prizes.Select(p => p.prizeId).ToList();
                        s.Send(Message_First_CMD.CMD_DUOBAO_RESETPOOL_REP, new ResultResponseLong { isSuccessed = true, reason = string.Join("|", a.DuoBaoPool), value = a.DuoBaoPoints });
                    }
                    return true;
                case Message_First_CMD.CMD_DUOBAO_START_REQ:
                case Message_First_CMD.CMD_DUOBAO_BAIJIN_START_REQ:
                    {
                        bool baijin = cmd == Message_First_CMD.CMD_DUOBAO_BAIJIN_START_REQ;
                        Message_First_CMD answer = baijin ? Message_First_CMD.CMD_DUOBAO_BAIJIN_START_REP : Message_First_CMD.CMD_DUOBAO_START_REP;
                        int n = Math.Max(1, body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 1);
                        string[] cost = (baijin ? c.duobao.baijinCost : c.duobao.cost).Split(':');
                        string costOf = cost[0] + ":" + long.Parse(cost[1]) * n;
                        if (a.DuoBaoPool == null) a.DuoBaoPool = c.duobao.prizes.Select(p => p.prizeId).ToList();
                        List<DuoBaoPrize> from = baijin ? c.duobao.baijinPrizes : c.duobao.prizes.Where(p => a.DuoBaoPool.Contains(p.prizeId)).ToList();
                        ResultResponseLong rep = new ResultResponseLong();
                        if (from.Count < n) rep.reason = "奖池剩余奖品不足,请重置奖池";
                        else if (Have(a, costOf) < long.Parse(costOf.Split(':')[1])) rep.reason = "夺宝所需不足";
                        else
                        {
                            Take(a, costOf);
                            a.DuoBaoPoints += n;
                            rep.isSuccessed = true;
                            // one reply a prize: the client shows the prize of value, named in reason (chouJiang.setDuoBaoResult)
                            for (int i = 0; i < n; i++)
                            {
                                DuoBaoPrize p = from[duobaoRandom.Next(from.Count)];
                                if (!baijin)
                                {
                                    from.Remove(p);
                                    a.DuoBaoPool.Remove(p.prizeId);
                                }
                                a.AddItem(p.itemId, p.itemNum);
                                rep.value = p.prizeId;
                                rep.reason = p.prizeName;
                                s.Send(answer, rep);
                            }
                        }
                        if (rep.isSuccessed) SendPurse(s);
                        else s.Send(answer, rep);
                    }
                    return true;
                case Message_First_CMD.CMD_DUOBAO_RANK_REQ:
                    {
                        List<DuoBaoJifenRank> list = new List<DuoBaoJifenRank>();
                        foreach (Account o in server.Accounts.Values.Where(x => x.DuoBaoPoints > 0).OrderByDescending(x => x.DuoBaoPoints).ThenBy(x => x.Id).Take(20))
                        {
                            list.Add(new DuoBaoJifenRank { rank = list.Count + 1, userId = o.Id, nick = o.Nick, jifen = o.DuoBaoPoints });
                        }
                        s.SendList(Message_First_CMD.CMD_DUOBAO_RANK_REP, list);
                    }
                    return true;

                // ------------------------------------------------ the exchange goods (bought with CMD_MALL_BUY_REQ)
                case Message_First_CMD.CMD_DUIHUANMALL_GETLIST_REQ:
                    s.SendList(Message_First_CMD.CMD_DUIHUANMALL_GETLIST_REP, c.exchangeGoods.Select(Hall.Mall));
                    return true;

                // ------------------------------------------------ compose: the target item's HechengCailiao, per piece
                case Message_First_CMD.CMD_ITEM_HECHENG_REQ:
                    {
                        hechengInfo req = Wire.Read<hechengInfo>(body);
                        ItemEntry item = c.items.FirstOrDefault(x => x.ID == req.targetItemId);
                        ResultResponse rep;
                        if (item == null || !item.AllowHecheng || string.IsNullOrEmpty(item.HechengCailiao)) rep = FishRoom.Ok(false, "该物品不能合成");
                        else if (req.targetCount <= 0) rep = FishRoom.Ok(false, "合成材料不足");
                        else
                        {
                            List<string> need = item.HechengCailiao.Split('|').Select(p => p.Split(':')[0] + ":" + long.Parse(p.Split(':')[1]) * req.targetCount).ToList();
                            if (need.Any(n => Have(a, n) < long.Parse(n.Split(':')[1]))) rep = FishRoom.Ok(false, "合成材料不足");
                            else
                            {
                                foreach (string n in need) Take(a, n);
                                a.AddItem(item.ID, req.targetCount);
                                rep = FishRoom.Ok(true, "合成成功,获得" + item.Name + "x" + req.targetCount);
                            }
                        }
                        s.Send(Message_First_CMD.CMD_ITEM_HECHENG_REP, rep);
                    }
                    return true;

                // ------------------------------------------------ give an item to a player by nick (Window_giveThing);
                // reasonCode 1 = bind a phone first (Handle_CMD_ITEM_USERSEND_REP)
                case Message_First_CMD.CMD_ITEM_USERSEND_REQ:
                    {
                        itemUserSend req = Wire.Read<itemUserSend>(body);
                        Account to = server.FindAccount((req.userNick ?? string.Empty).Trim());
                        if (to == null) to = server.Accounts.Values.FirstOrDefault(x => x.Nick == (req.userNick ?? string.Empty).Trim());
                        ItemEntry item = c.items.FirstOrDefault(x => x.ID == req.itemId);
                        long have;
                        a.Items.TryGetValue(req.itemId, out have);
                        ResultResponse rep;
                        if (string.IsNullOrEmpty(a.Phone)) { rep = FishRoom.Ok(false, "请先绑定手机"); rep.reasonCode = 1; }
                        else if (to == null || to == a) rep = FishRoom.Ok(false, "玩家不存在");
                        else if (item == null || !item.AllowTrade) rep = FishRoom.Ok(false, "该物品不能赠送");
                        else if (req.itemNum <= 0 || have < req.itemNum) rep = FishRoom.Ok(false, "物品数量不足");
                        else if (a.VipLevel < item.TradeLimitVip) rep = FishRoom.Ok(false, "贵族等级不足");
                        else if (item.TradeCount > 0 && req.itemNum > item.TradeCount) rep = FishRoom.Ok(false, "超过单次赠送数量");
                        else
                        {
                            a.AddItem(item.ID, -req.itemNum);
                            to.AddItem(item.ID, req.itemNum);
                            rep = FishRoom.Ok(true, "赠送成功");
                            Session ts = server.SessionOf(to.Id);
                            if (ts != null) SendPurse(ts);
                        }
                        s.Send(Message_First_CMD.CMD_ITEM_USERSEND_REP, rep);
                    }
                    return true;

                // ------------------------------------------------ tomorrow gift: day N's gift (2..7) from day N on
                case Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ:
                    s.Send(Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP, Tomorrow(server, a));
                    return true;
                case Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_REQ:
                    {
                        // reasonCode: seconds until the next gift, 0 = none left (Window_TomorrowReward.rewardResult)
                        HappySevenDays t = Tomorrow(server, a);
                        int day = t.daysFromReg;
                        ResultResponse rep;
                        if (day < 2 || day > 7 || a.TomorrowTaken.Contains(day)) rep = FishRoom.Ok(false, "还不能领取");
                        else
                        {
                            a.TomorrowTaken.Add(day);
                            a.AddReward(c.tomorrowRewards[day - 2]);
                            rep = FishRoom.Ok(true, c.tomorrowRewards[day - 2]);
                        }
                        rep.reasonCode = day >= 7 && a.TomorrowTaken.Contains(7) ? 0 : t.NextSecond;
                        s.Send(Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_REP, rep);
                        if (rep.isSuccessed) SendPurse(s);
                    }
                    return true;

                // ------------------------------------------------ titles
                case Message_First_CMD.CMD_TITLE_CONFIG_REQ:
                    s.SendList(Message_First_CMD.CMD_TITLE_CONFIG_REP, TitleList(server));
                    return true;
                case Message_First_CMD.CMD_TITLE_USERINFO_REQ:
                    EnsureTitles(server, a);
                    s.SendList(Message_First_CMD.CMD_TITLE_USERINFO_REP, a.Titles.Select(kv => new UserTitleInfo { titleId = kv.Key, limitTime = kv.Value }));
                    return true;
                case Message_First_CMD.CMD_TITLE_USER_NOW_USE_REQ:
                    s.Send(Message_First_CMD.CMD_TITLE_USER_NOW_USE_REP, a.TitleId);
                    return true;
                case Message_First_CMD.CMD_TITLE_USER_CHANGE_REQ:
                    {
                        // a title owned and not run out (limitTime unix seconds); reasonCode = the title
                        int id = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                        EnsureTitles(server, a);
                        long limit;
                        ResultResponse rep;
                        if (!a.Titles.TryGetValue(id, out limit) || limit < DateTimeOffset.Now.ToUnixTimeSeconds()) rep = FishRoom.Ok(false, "没有该称号");
                        else
                        {
                            a.TitleId = id;
                            rep = FishRoom.Ok(true, string.Empty);
                            rep.reasonCode = id;
                        }
                        s.Send(Message_First_CMD.CMD_TITLE_USER_CHANGE_REP, rep);
                    }
                    return true;

                // ------------------------------------------------ lucky bag
                case Message_First_CMD.CMD_XINGYUNFUDAI_REMAINTIME_REQ:
                    {
                        long left = c.luckyBagSeconds - (DateTime.Now.Ticks - a.CreateTicks) / TimeSpan.TicksPerSecond;
                        s.Send(Message_First_CMD.CMD_XINGYUNFUDAI_REMAINTIME_REP, left > 0 ? left : -1L);
                    }
                    return true;
            }
            return false;
        }

        static readonly Random duobaoRandom = new Random();

        /// <summary>
        /// The tomorrow gift: days since the account was made (day 1 = that day), seconds to the next
        /// day, the days taken "2|3", each day's gift.
        /// </summary>
        public static HappySevenDays Tomorrow(GameServer server, Account a)
        {
            string[] r = server.Content.tomorrowRewards;
            HappySevenDays t = new HappySevenDays();
            t.daysFromReg = (int)(DateTime.Now.Date - new DateTime(a.CreateTicks).Date).TotalDays + 1;
            t.NextSecond = (int)(DateTime.Now.Date.AddDays(1) - DateTime.Now).TotalSeconds;
            t.alreadyGet = string.Join("|", a.TomorrowTaken.OrderBy(x => x));
            t.dayReward_2 = r[0]; t.dayReward_3 = r[1]; t.dayReward_4 = r[2];
            t.dayReward_5 = r[3]; t.dayReward_6 = r[4]; t.dayReward_7 = r[5];
            return t;
        }

        static List<TitleConfig> TitleList(GameServer server)
        {
            return server.Content.titles.Select(t => new TitleConfig
            {
                type = t.type, sortId = t.sortId, titleId = t.titleId, requirNum = t.requirNum, limitHours = t.limitHours,
                imgId = t.imgId, titleName = t.titleName, titleRequir = t.titleRequir,
            }).ToList();
        }

        // The account's titles, each by its rule: those of the content that ask for nothing (requirNum 0)
        // from the start, a noble's title (type 2) from VIP level requirNum on. A title
        // for ever never runs out (the client drops those whose limitTime is past, UserTitleData.SetUserTitleInfo).
        static void EnsureTitles(GameServer server, Account a)
        {
            if (a.Titles == null) a.Titles = new Dictionary<int, long>();
            long now = DateTimeOffset.Now.ToUnixTimeSeconds();
            foreach (TitleEntry t in server.Content.titles.Where(x => !a.Titles.ContainsKey(x.titleId) && (x.type == 2 ? a.VipLevel >= x.requirNum : x.requirNum == 0)))
                a.Titles[t.titleId] = t.limitHours > 0 ? now + t.limitHours * 3600L : long.MaxValue;
        }

        // ------------------------------------------------------------ activities with their own user data and operations

        /// <summary>
        /// The user data of MagicStore (4), Lottery (11), GrowthCapital (18) and TimeLimitedGiftBag
        /// (19) in the form their models read; null for the others.
        /// </summary>
        static JObject ActivityUserOf(Account a, JObject act)
        {
            int id = (int)act["id"], type = (int)act["activityType"];
            JToken cfg = JToken.Parse((string)act["config"]);
            List<string> got = Taken(a, id);
            JObject o = new JObject();
            o["id"] = id;
            o["activityType"] = type;
            switch (type)
            {
                case 4:
                    // the goods of the config, and those bought (MagicStoreModel.SetUserData)
                    o["QuanBu"] = cfg["QuanBu"].DeepClone();
                    o["Ygm"] = new JArray(got.Select(g => new JObject(new JProperty("goodsID", int.Parse(g)))));
                    return o;
                case 11:
                    {
                        // each task's progress and whether its reward is paid (rewardGetStatus, PayLotteryTasks)
                        JArray tasks = new JArray();
                        foreach (JToken t in cfg["task"])
                        {
                            int tid = (int)t["taskId"];
                            tasks.Add(new JObject(new JProperty("taskId", tid), new JProperty("targetNum", Math.Min(a.CatchCount, (int)t["requirNum"])), new JProperty("rewardGetStatus", got.Contains(tid.ToString()))));
                        }
                        o["config"] = tasks;
                        return o;
                    }
                case 18:
                    {
                        // the growth fund is bought with yuanbao, which only a payment brings: never here
                        o["alreadyBuy"] = false;
                        o["buyDate"] = DateTime.Now.Date;
                        o["curDay"] = 0;
                        o["rewardGetStatus"] = string.Join("|", got);
                        return o;
                    }
                case 19:
                    o["rewardGetStatus"] = string.Join("|", got);
                    return o;
            }
            return null;
        }

        /// <summary>
        /// The wheel's tasks (11) that the catches have reached pay their rewards once, as the
        /// progress that reaches them is told (the client claims none: Lottery spins only). True
        /// when one was paid.
        /// </summary>
        static bool PayLotteryTasks(Account a, JObject act)
        {
            int id = (int)act["id"];
            List<string> got = Taken(a, id);
            bool paid = false;
            foreach (JToken t in JToken.Parse((string)act["config"])["task"])
            {
                string tid = t["taskId"].ToString();
                if (a.CatchCount < (int)t["requirNum"] || got.Contains(tid)) continue;
                got.Add(tid);
                a.AddReward((string)t["rewardList"]);
                paid = true;
            }
            if (paid) a.ActivityRewardsTaken[id] = string.Join("|", got);
            return paid;
        }

        /// <summary>
        /// The operations of those activities: MagicStore 1 buys goods otherRequir for its gold,
        /// Lottery 1 spins for costItemNum of costItemId, GrowthCapital 1 buys (yuanbao) and 2 takes a
        /// day, TimeLimitedGiftBag 1 buys pack otherRequir for its requirNum of requirItem. True when
        /// answered here; o holds activityId, activityType, operationType.
        /// </summary>
        static bool ActivityOperationOf(Session s, JObject act, ActivityUserOperation req, JObject o)
        {
            Account a = s.Account;
            int id = (int)act["id"], type = (int)act["activityType"];
            if (type != 4 && type != 11 && type != 18 && type != 19) return false;
            JToken cfg = JToken.Parse((string)act["config"]);
            List<string> got = Taken(a, id);
            int key;
            int.TryParse(req.otherRequir, out key);
            string reason = null;
            if (type == 4)
            {
                JToken g = cfg["QuanBu"].FirstOrDefault(x => (int)x["goodsId"] == key);
                if (g == null) reason = "商品不存在";
                else if (got.Contains(key.ToString())) reason = "已购买";
                else if (a.Gold < (long)g["costJinbi"]) reason = "金币不足";
                else
                {
                    a.Gold -= (long)g["costJinbi"];
                    a.AddItem((int)g["itemID"], (long)g["getNum"]);
                    got.Add(key.ToString());
                    o["cpid"] = g["itemID"];
                    o["itemNum"] = g["getNum"];
                    o["rewardId"] = key;
                }
            }
            else if (type == 11)
            {
                if (req.operationType != 1) reason = "不支持的操作";
                else if (Have(a, cfg["costItemId"] + ":0") < (long)cfg["costItemNum"]) reason = "抽奖次数不足";
                else
                {
                    a.AddItem((int)cfg["costItemId"], -(long)cfg["costItemNum"]);
                    JArray wheel = (JArray)cfg["zhuanpan"];
                    JToken p = wheel[duobaoRandom.Next(wheel.Count)];
                    a.AddItem((int)p["itemId"], (long)p["Num"]);
                    o["ID"] = p["Id"];
                    o["ItemId"] = p["itemId"];
                    o["ItemNum"] = p["Num"];
                }
            }
            else if (type == 18)
            {
                // never bought (see ActivityUserOf), so no day is ever due
                reason = req.operationType == 1 ? "元宝不足" : "您还没有购买成长基金";
                o["returnDay"] = key;
            }
            else
            {
                JToken pack = cfg.FirstOrDefault(x => (int)x["id"] == key);
                o["itemId"] = key;
                if (pack == null) reason = "礼包不存在";
                else if (got.Contains(key.ToString())) reason = "已购买";
                else if (Have(a, pack["requirItem"] + ":0") < (long)pack["requirNum"]) reason = "道具不足";
                else
                {
                    a.AddItem((int)pack["requirItem"], -(long)pack["requirNum"]);
                    a.AddReward((string)pack["rewardList"]);
                    got.Add(key.ToString());
                }
            }
            if (reason == null) a.ActivityRewardsTaken[id] = string.Join("|", got);
            o["isSuccess"] = reason == null ? 1 : 0;
            o["reason"] = reason ?? string.Empty;
            s.Send(Message_First_CMD.CMD_ACTIVITY_USER_OPERATION_REP, o.ToString(Formatting.None));
            if (reason == null) SendPurse(s);
            return true;
        }
    }
}
