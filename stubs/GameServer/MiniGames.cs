// Game server stand-in: the mini-games (first cmd = the mini-game's game id). Shared: enter (5 -> 6),
// leave (8 -> 9, 1 -> 2), own user info (12 -> 13). Timed rounds for NiuNiu, NiuZai and ForestBall
// (bet phase, deal, settle, shared by everyone in the game); per-player ShuiHuZhuan spins, dice and
// Mali; LongGong skills and missiles; PaTa floors, boxes, dice and doors. Cards, symbols and dice
// are drawn by the server and every payout is computed here from the bets.
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Common.Model;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public static partial class MiniGames
    {
        /// <summary>
        /// Seconds of the bet phase and of the result phase of the timed games (NiuNiu's phases
        /// after the deal: NiuNiuTable.PhaseSeconds).
        /// </summary>
        public static int BetSeconds = 15;
        public static int ResultSeconds = 12;

        /// <summary>
        /// What one player has going in a mini-game (bets of the current round, a pending slot win ...).
        /// </summary>
        public class Round
        {
            public readonly Dictionary<int, long> Bets = new Dictionary<int, long>();
            public long Pending;
            public long LastBet;
            public int MaliLeft;
            public long MaliTotal;
            public int PaTaLevel;
            public AwardPick PaTaAward;
            public int PaTaMulti = 1;
            /// <summary>
            /// PaTa: this floor's box was opened (the floor was cleared); a door may be taken.
            /// </summary>
            public bool PaTaCleared;
            public int Seat;
            /// <summary>
            /// LongGong: when this stay ends (the VIP level's keepTime of the common config).
            /// </summary>
            public DateTime KeepUntil = DateTime.MaxValue;
        }

        public class AwardPick
        {
            public int ItemId;
            public long Num;
        }

        public static Table TableOf(GameServer server, GameConfigEntry g)
        {
            Table t;
            Dictionary<int, Table> tables = server.MiniTables;
            {
                if (!tables.TryGetValue(g.gameId, out t))
                {
                    switch ((GameType)g.gameType)
                    {
                        case GameType.NiuNiu: t = new NiuNiuTable(); break;
                        case GameType.NiuZai: t = new NiuZaiTable(); break;
                        case GameType.ForestBall: t = new ForestBallTable(); break;
                        default: t = new Table(); break;
                    }
                    t.Server = server;
                    t.Game = g;
                    tables[g.gameId] = t;
                }
            }
            return t;
        }

        /// <summary>
        /// Runs the timed rounds (called by the server's timer with the state lock held).
        /// </summary>
        public static void Tick(GameServer server)
        {
            foreach (Table t in server.MiniTables.Values.ToList()) t.Tick();
        }

        public static void Handle(Session s, uint sec, byte[] body)
        {
            Table t = TableOf(s.Server, s.Game);
            switch (sec)
            {
                case 1:
                    t.Leave(s);
                    s.SendGame(2, FishRoom.Ok(true, string.Empty));
                    s.Game = null;
                    return;
                case 5:
                    t.Enter(s);
                    return;
                case 8:
                    {
                        bool sayLeft = s.Game.gameType == (int)GameType.SHZ || IsLongGong(s.Game);
                        uint id = s.Account.Id;
                        t.Leave(s);
                        s.SendGame(9, FishRoom.Ok(true, string.Empty));
                        if (sayLeft) s.SendGame(10, id);
                        // off the table the game is no longer running for this user (the arena's resume asks for it)
                        s.Game = null;
                    }
                    return;
                case 12:
                    t.SendUserInfo(s);
                    return;
            }
            if (s.MiniRound == null)
            {
                s.Server.Log("   not at the mini-game table; dropped");
                return;
            }
            t.Request(s, sec, body);
        }

        public static bool IsLongGong(GameConfigEntry g)
        {
            return g.gameType == (int)GameType.LongGong_DaoJu || g.gameType == (int)GameType.LongGong_JinBi;
        }

        /// <summary>
        /// A card 0..51: suit * 13 + rank - 1 (the sprite names the clients use).
        /// </summary>
        public static int Rank(int card) { return card % 13 + 1; }
        public static int Suit(int card) { return card / 13; }

        public static List<int> Deck(Random rng)
        {
            List<int> d = Enumerable.Range(0, 52).ToList();
            for (int i = d.Count - 1; i > 0; i--)
            {
                int j = rng.Next(i + 1);
                int x = d[i]; d[i] = d[j]; d[j] = x;
            }
            return d;
        }

        // ================================================================ base table

        public class Table
        {
            public GameServer Server;
            public GameConfigEntry Game;
            public readonly List<Session> Players = new List<Session>();

            public virtual void Enter(Session s)
            {
                if (!Players.Contains(s)) Players.Add(s);
                s.MiniRound = new Round();
                s.SendGame(6, FishRoom.Ok(true, string.Empty));
                OnEnter(s);
            }

            public virtual void Leave(Session s)
            {
                if (Players.Remove(s)) OnLeave(s);
                s.MiniRound = null;
            }

            protected virtual void OnEnter(Session s)
            {
                if (!IsLongGong(Game)) return;
                // LongGong seats up to 4: the roster (me included), the skill prices; the others hear of me.
                string key = Game.gameType == (int)GameType.LongGong_JinBi ? "longgongJbTimes" : "longgongDjTimes";
                Newtonsoft.Json.Linq.JToken keep = Server.Content.commonConfig.SelectToken("data." + key + ".vip" + s.Account.VipLevel + ".keepTime");
                if (keep != null && (int)keep > 0) s.MiniRound.KeepUntil = DateTime.Now.AddSeconds((int)keep);
                HashSet<int> used = new HashSet<int>(Players.Where(p => p != s && p.MiniRound != null).Select(p => p.MiniRound.Seat));
                int seat = 0;
                while (used.Contains(seat)) seat++;
                s.MiniRound.Seat = seat;
                List<UserGameInfo> all = Players.Where(p => p.MiniRound != null).Select(p => SeatInfo(p)).ToList();
                s.SendGameList(200, all);
                s.SendGame(202, new Demo.LongGong.Network.SkillPrice { price = LongGongPrices() });
                foreach (Session p in Players) if (p != s) p.SendGame(201, SeatInfo(s));
            }

            /// <summary>
            /// LongGong: a stay past its keepTime ends; the player hears REPORT_USER_LEAVE_TABLE with his id.
            /// </summary>
            public virtual void Tick()
            {
                if (!IsLongGong(Game)) return;
                foreach (Session p in Players.ToList())
                {
                    if (p.MiniRound == null || p.MiniRound.KeepUntil > DateTime.Now) continue;
                    uint id = p.Account.Id;
                    Leave(p);
                    p.SendGame(10, id);
                    p.Game = null;
                }
            }

            protected virtual void OnLeave(Session s)
            {
                if (!IsLongGong(Game)) return;
                foreach (Session p in Players) p.SendGame(10, s.Account.Id);
            }

            protected static UserGameInfo SeatInfo(Session p)
            {
                Account a = p.Account;
                UserGameInfo u = new UserGameInfo();
                u.userId = a.Id;
                u.nick = a.Nick;
                u.title = string.Empty;
                u.headImg = (uint)a.Avatar;
                u.gold = a.Gold;
                u.Diamond = a.Diamond;
                u.score = a.Score;
                u.seatId = p.MiniRound.Seat;
                u.vipLevel = a.VipLevel;
                return u;
            }

            public virtual void SendUserInfo(Session s)
            {
                Account a = s.Account;
                switch ((GameType)Game.gameType)
                {
                    case GameType.NiuNiu:
                        s.SendGame(13, new Demo.NiuNiu.Network.XYXUserInfo { userId = (int)a.Id, nick = a.Nick, headImg = a.Avatar, gold = a.Gold });
                        break;
                    case GameType.SHZ:
                        s.SendGame(13, new Demo.ShuiHuZhuan.Network.XYXUserInfo { userId = (int)a.Id, nick = a.Nick, headImg = a.Avatar, gold = a.Gold });
                        break;
                    case GameType.PaTa:
                        s.SendGame(13, new Demo.PaTa.Network.UserInfo { userId = (int)a.Id, gold = a.Gold, zuanshi = a.Diamond });
                        break;
                    default:
                        s.SendGame(13, new Demo.ForestBall.Network.XYXUserInfo { userId = a.Id, nick = a.Nick, headImg = (uint)a.Avatar, gold = a.Gold });
                        break;
                }
            }

            public virtual void Request(Session s, uint sec, byte[] body)
            {
                switch ((GameType)Game.gameType)
                {
                    case GameType.SHZ: ShuiHuZhuan(s, sec, body); return;
                    case GameType.PaTa: PaTa(s, sec, body); return;
                    case GameType.LongGong_DaoJu:
                    case GameType.LongGong_JinBi: LongGong(s, sec, body); return;
                }
                Server.Log("   no answer for mini-game " + Game.gameId + "/" + sec);
            }

            protected void Broadcast(uint sec, object body)
            {
                foreach (Session p in Players) p.SendGame(sec, body);
            }

            protected void BroadcastList<T>(uint sec, IEnumerable<T> items)
            {
                foreach (Session p in Players) p.SendGameList(sec, items);
            }

            // ------------------------------------------------------------ LongGong

            private void LongGong(Session s, uint sec, byte[] body)
            {
                Account a = s.Account;
                switch (sec)
                {
                    case 501:
                        s.SendGame(500, RunTime(a));
                        break;
                    case 209: // a skill 1..4: costs its price, may drop chests of items
                        {
                            var req = Wire.Read<Demo.LongGong.Network.LongGongItemInfo>(body);
                            long[] price = LongGongPrices();
                            if (req.itemId < 1 || req.itemId > price.Length)
                            {
                                s.SendGame(210, FishRoom.Ok(false, "技能不存在"));
                                break;
                            }
                            long times = Math.Max(1, req.itemCount);
                            long cost = price[req.itemId - 1] * times;
                            if (a.Gold < cost)
                            {
                                s.SendGame(210, FishRoom.Ok(false, "金币不足"));
                                break;
                            }
                            a.Gold -= cost;
                            var msg = new Demo.LongGong.Network.UseSkillMsg();
                            msg.userId = a.Id;
                            msg.itemId = req.itemId;
                            msg.itemInfo = new Demo.LongGong.Network.LongGongItemInfo[4];
                            // Returns between 0 and 2x the price, paid as gold (item 1) plus sometimes a warhead
                            // 99..102 (the chest drops the client shows, LongGong/View/BaoXiang.cs:140).
                            long back = (long)(cost * Server.Rng.NextDouble() * 2);
                            a.Gold += back;
                            msg.itemInfo[0].itemId = 1;
                            msg.itemInfo[0].itemCount = back;
                            if (Server.Rng.Next(10) == 0)
                            {
                                int warhead = 99 + Server.Rng.Next(4);
                                a.AddItem(warhead, 1);
                                msg.itemInfo[1].itemId = warhead;
                                msg.itemInfo[1].itemCount = 1;
                            }
                            msg.gold = a.Gold;
                            msg.zuanshi = a.Diamond;
                            s.SendGame(210, FishRoom.Ok(true, string.Empty));
                            Broadcast(211, msg);
                        }
                        break;
                    case 206: // a missile: a warhead 99..102 from the bag (DanTou.cs:109-121), worth its item's WorthGold
                        {
                            var req = Wire.Read<Demo.LongGong.Network.LongGongItemInfo>(body);
                            long have;
                            a.Items.TryGetValue(req.itemId, out have);
                            long n = Math.Max(1, req.itemCount);
                            ItemEntry item = Server.Content.items.FirstOrDefault(i => i.ID == req.itemId);
                            if (req.itemId < 99 || req.itemId > 102 || item == null || have < n)
                            {
                                s.SendGame(207, FishRoom.Ok(false, "导弹数量不足"));
                                break;
                            }
                            a.Items[req.itemId] = have - n;
                            long win = n * item.WorthGold;
                            a.Gold += win;
                            s.SendGame(207, FishRoom.Ok(true, string.Empty));
                            Broadcast(208, new Demo.LongGong.Network.UseDaoDanMsg { userId = a.Id, itemId = req.itemId, gold = win });
                            Broadcast(502, RunTime(a));
                        }
                        break;
                    default:
                        Server.Log("   no answer for mini-game " + Game.gameId + "/" + sec);
                        break;
                }
            }

            protected long[] LongGongPrices()
            {
                return new long[] { 100000, 250000, 500000, 1000000 };
            }

            protected static UserRunTimeInfo RunTime(Account a)
            {
                UserRunTimeInfo r = new UserRunTimeInfo();
                r.userId = a.Id;
                r.gold = a.Gold;
                r.zuanShi = a.Diamond;
                return r;
            }

            // ------------------------------------------------------------ ShuiHuZhuan

            /// <summary>
            /// The 9 pay lines over the 3x5 grid (cell = row * 5 + column).
            /// </summary>
            public static readonly int[][] ShzLines =
            {
                new[] { 5, 6, 7, 8, 9 }, new[] { 0, 1, 2, 3, 4 }, new[] { 10, 11, 12, 13, 14 },
                new[] { 0, 6, 12, 8, 4 }, new[] { 10, 6, 2, 8, 14 }, new[] { 0, 1, 7, 3, 4 },
                new[] { 10, 11, 7, 13, 14 }, new[] { 5, 11, 12, 13, 9 }, new[] { 5, 1, 2, 3, 9 },
            };
            /// <summary>
            /// Line pay per symbol 0..7 for 3, 4, 5 in a row from the left (x bet per line). Symbol 8
            /// is the Water Margin symbol: wild on the lines, and 3 or more anywhere with a line win
            /// start the Mali bonus (one Mali turn more for each beyond 2). The client draws symbols
            /// 0..8 (result_0..result_8).
            /// </summary>
            public const int ShzWild = 8;
            public static readonly int[][] ShzPay =
            {
                new[] { 2, 5, 20 }, new[] { 3, 10, 40 }, new[] { 5, 15, 60 }, new[] { 7, 20, 100 }, new[] { 10, 30, 160 },
                new[] { 15, 40, 200 }, new[] { 20, 80, 400 }, new[] { 50, 200, 1000 },
            };
            public static readonly int[] MaliPay = { 2, 5, 10, 20, 50, 70, 100, 200 };
            /// <summary>
            /// Reel weights of symbols 0..8: the Water Margin symbol (8) is the rare one.
            /// </summary>
            public static readonly int[] ShzWeights = { 10, 10, 10, 10, 10, 10, 10, 10, 6 };

            public static int ShzSymbol(Random rng)
            {
                int pick = rng.Next(ShzWeights.Sum());
                for (int i = 0; i < ShzWeights.Length; i++)
                {
                    if (pick < ShzWeights[i]) return i;
                    pick -= ShzWeights[i];
                }
                return 0;
            }

            private void ShuiHuZhuan(Session s, uint sec, byte[] body)
            {
                Account a = s.Account;
                Round r = s.MiniRound;
                switch (sec)
                {
                    case 200: // spin
                        {
                            long bet = Wire.Read<Demo.ShuiHuZhuan.Network.UserSHZBet>(body).betGold;
                            if (bet <= 0 || a.Gold < bet)
                            {
                                // Nothing can be spun: an empty result keeps the reels still.
                                s.SendGame(201, new Demo.ShuiHuZhuan.Network.SHZResult { GameIcon = new int[15], NextScene = 0, winGold = 0 });
                                s.SendGameList(202, new List<Demo.ShuiHuZhuan.Network.SingleLine>());
                                break;
                            }
                            a.Gold -= bet;
                            r.Pending = 0;
                            r.LastBet = bet;
                            int[] icons = new int[15];
                            for (int i = 0; i < 15; i++) icons[i] = ShzSymbol(Server.Rng);
                            List<Demo.ShuiHuZhuan.Network.SingleLine> lines = new List<Demo.ShuiHuZhuan.Network.SingleLine>();
                            long perLine = Math.Max(1, bet / ShzLines.Length);
                            long win = 0;
                            for (int l = 0; l < ShzLines.Length; l++)
                            {
                                int[] cells = ShzLines[l];
                                int sym = -1;
                                int run = 0;
                                foreach (int c in cells)
                                {
                                    int v = icons[c];
                                    if (sym < 0 && v != ShzWild) sym = v;
                                    if (v == ShzWild || v == sym) run++;
                                    else break;
                                }
                                if (sym < 0) sym = 7; // all wild: the top symbol
                                if (run >= 3 && ShzPay[sym][run - 3] > 0)
                                {
                                    win += perLine * ShzPay[sym][run - 3];
                                    // lineNo is the index of the line (0..8) in the client's line panel.
                                    var line = new Demo.ShuiHuZhuan.Network.SingleLine { lineNo = l, hightLightIndex = new int[5] };
                                    for (int k = 0; k < 5; k++) line.hightLightIndex[k] = k < run ? cells[k] : -1;
                                    lines.Add(line);
                                }
                            }
                            int scatters = icons.Count(v => v == ShzWild);
                            // the client opens the bonus only after a line win (ShuiHuZhuanController.cs DoIt: winGold > 0, then nextScene > 0)
                            int next = win > 0 && scatters >= 3 ? scatters - 2 : 0;
                            r.Pending = win;
                            r.MaliLeft = next;
                            Server.Log("   spin " + string.Join("", icons) + " lines " + lines.Count + " win " + win + " bonus " + next);
                            r.MaliTotal = 0;
                            s.SendGame(201, new Demo.ShuiHuZhuan.Network.SHZResult { GameIcon = icons, NextScene = next, winGold = win });
                            s.SendGameList(202, lines);
                        }
                        break;
                    case 203: // collect the pending win
                        a.Gold += r.Pending + r.MaliTotal;
                        r.Pending = 0;
                        r.MaliTotal = 0;
                        s.SendGame(204, new Demo.ShuiHuZhuan.Network.GainGold { userGold = a.Gold });
                        break;
                    case 205: // dice double-up on the pending win: 0 small (2-6), 1 tie (7), 2 big (8-12)
                        {
                            int pick = Wire.Read<Demo.ShuiHuZhuan.Network.UserSHAIZIBet>(body).betType;
                            int d1 = Server.Rng.Next(1, 7), d2 = Server.Rng.Next(1, 7);
                            int sum = d1 + d2;
                            int outcome = sum < 7 ? 0 : sum == 7 ? 1 : 2;
                            int beishu = 0;
                            if (pick == outcome) beishu = outcome == 1 ? 6 : (d1 == d2 ? 4 : 2);
                            r.Pending = r.Pending * beishu;
                            s.SendGame(206, new Demo.ShuiHuZhuan.Network.UserShaiZiResult { shaizi1 = d1, shaizi2 = d2, betType = outcome, winGold = r.Pending, beishu = beishu });
                        }
                        break;
                    case 207: // one Mali turn; icon 8 is the exit and uses up one turn
                        {
                            if (r.MaliLeft <= 0) r.MaliLeft = 1;
                            int icon = Server.Rng.Next(4) == 0 ? 8 : Server.Rng.Next(8);
                            int[] roll = new int[4];
                            for (int i = 0; i < 4; i++) roll[i] = Server.Rng.Next(8);
                            long win = 0;
                            if (icon < 8) win = roll.Count(v => v == icon) * Math.Max(1, r.LastBet / ShzLines.Length) * MaliPay[icon];
                            r.MaliTotal += win;
                            int left = r.MaliLeft;
                            if (icon == 8) r.MaliLeft--;
                            s.SendGame(208, new Demo.ShuiHuZhuan.Network.UserMaLiResult
                            {
                                resultIcon = icon, leaveCount = left, betGold = r.LastBet, userGold = a.Gold, roolIcons = roll, totalWinGold = r.MaliTotal,
                            });
                        }
                        break;
                    default:
                        Server.Log("   no answer for mini-game " + Game.gameId + "/" + sec);
                        break;
                }
            }

            // ------------------------------------------------------------ PaTa

            public const int PaTaLevels = 20;

            public static string PaTaAward(int level)
            {
                return "1:" + (level * 2000) + "|3:" + Math.Max(1, level / 2) + "|96:" + (1 + level / 5);
            }

            public static long PaTaCost(int level)
            {
                return level == 1 ? 5000 : 0;
            }

            private void PaTa(Session s, uint sec, byte[] body)
            {
                Account a = s.Account;
                Round r = s.MiniRound;
                switch (sec)
                {
                    case 200:
                        {
                            List<Demo.PaTa.Network.PaTaConfigArray> list = new List<Demo.PaTa.Network.PaTaConfigArray>();
                            for (int lv = 1; lv <= PaTaLevels; lv++)
                            {
                                int fish = lv <= 10 ? lv % 9 : 100 + lv % 10;
                                list.Add(new Demo.PaTa.Network.PaTaConfigArray { levelId = lv, fishTask = fish + ":" + (5 + lv), award = PaTaAward(lv) });
                            }
                            s.SendGameList(201, list);
                        }
                        break;
                    case 202: // start a floor; floor 1 costs the entry fee, boss floors 15-20 open with a ticket
                        {
                            int level = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 1;
                            string why = null;
                            long cost = PaTaCost(level);
                            int ticket = level >= 15 && level <= PaTaLevels ? Server.Content.pataTickets[level - 15] : 0;
                            long have = 0;
                            if (ticket > 0) a.Items.TryGetValue(ticket, out have);
                            if (level < 1 || level > PaTaLevels) why = "关卡不存在";
                            else if (level > 1 && ticket == 0 && level != r.PaTaLevel) why = "请先通过上一关";
                            else if (a.Gold < cost) why = "金币不足";
                            else if (ticket > 0 && have <= 0) why = "缺少门票";
                            if (why != null)
                            {
                                s.SendGame(203, FishRoom.Ok(false, why));
                                break;
                            }
                            a.Gold -= cost;
                            if (ticket > 0) a.Items[ticket] = have - 1;
                            r.PaTaLevel = level;
                            r.PaTaCleared = false;
                            r.PaTaAward = null;
                            r.PaTaMulti = 1;
                            ResultResponse ok = FishRoom.Ok(true, string.Empty);
                            ok.reasonCode = level;
                            s.SendGame(203, ok);
                            s.SendGame(500, new Demo.PaTa.Network.UserInfo { userId = (int)a.Id, gold = a.Gold, zuanshi = a.Diamond });
                        }
                        break;
                    case 204: // open a box: one entry of the floor's award list
                        {
                            string[] parts = PaTaAward(Math.Max(1, r.PaTaLevel)).Split('|');
                            string[] kv = parts[Server.Rng.Next(parts.Length)].Split(':');
                            r.PaTaAward = new AwardPick { ItemId = int.Parse(kv[0]), Num = long.Parse(kv[1]) };
                            r.PaTaCleared = r.PaTaLevel > 0;
                            r.PaTaMulti = 1;
                            s.SendGame(205, new Demo.PaTa.Network.AwardItem { itemId = r.PaTaAward.ItemId, itemNum = (int)r.PaTaAward.Num });
                        }
                        break;
                    case 206: // take the box (times the double-up multiple)
                        if (r.PaTaAward == null || r.PaTaMulti == 0)
                        {
                            s.SendGame(207, FishRoom.Ok(false, "没有可领取的奖励"));
                            break;
                        }
                        a.AddItem(r.PaTaAward.ItemId, r.PaTaAward.Num * r.PaTaMulti);
                        r.PaTaAward = null;
                        s.SendGame(207, FishRoom.Ok(true, string.Empty));
                        s.SendGame(500, new Demo.PaTa.Network.UserInfo { userId = (int)a.Id, gold = a.Gold, zuanshi = a.Diamond });
                        break;
                    case 208: // double-up: 3 big, 2 tie, 1 small
                        {
                            int pick = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 3;
                            int d1 = Server.Rng.Next(1, 7), d2 = Server.Rng.Next(1, 7);
                            int sum = d1 + d2;
                            int outcome = sum < 7 ? 1 : sum == 7 ? 2 : 3;
                            if (r.PaTaAward == null) r.PaTaMulti = 0;
                            else if (pick == outcome) r.PaTaMulti *= outcome == 2 ? 4 : 2;
                            else r.PaTaMulti = 0;
                            s.SendGame(209, new Demo.PaTa.Network.BetResponse { shaizi1 = d1, shaizi2 = d2, curMulti = r.PaTaMulti });
                        }
                        break;
                    case 210: // a door of a cleared floor: up one floor, or one door in three down one
                        {
                            // (the client shows a lower floor as a fall, PaTa/View/MenPanel.cs ShowTips)
                            if (!r.PaTaCleared)
                            {
                                s.SendGame(211, FishRoom.Ok(false, "请先通过本关"));
                                break;
                            }
                            if (r.PaTaLevel >= PaTaLevels)
                            {
                                s.SendGame(211, FishRoom.Ok(false, "已是最高层"));
                                break;
                            }
                            r.PaTaCleared = false;
                            r.PaTaAward = null;
                            r.PaTaLevel += r.PaTaLevel > 1 && Server.Rng.Next(3) == 0 ? -1 : 1;
                            ResultResponse ok = FishRoom.Ok(true, string.Empty);
                            ok.reasonCode = r.PaTaLevel;
                            s.SendGame(211, ok);
                        }
                        break;
                    case 212: // use an item from the bag
                        {
                            int itemId = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 0;
                            long have;
                            a.Items.TryGetValue(itemId, out have);
                            if (have <= 0) { s.SendGame(213, FishRoom.Ok(false, "道具不足")); break; }
                            a.Items[itemId] = have - 1;
                            s.SendGame(213, FishRoom.Ok(true, string.Empty));
                        }
                        break;
                    default:
                        Server.Log("   no answer for mini-game " + Game.gameId + "/" + sec);
                        break;
                }
            }
        }
    }
}
