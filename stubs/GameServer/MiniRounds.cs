// Game server stand-in: the timed betting rounds of NiuNiu, NiuZai and ForestBall. One round per game
// for everyone in it: bet phase (bets are taken from the gold at once), then the deal / draw, the
// payouts by the rules below, and a pause before the next round.
using System;
using System.Collections.Generic;
using System.Linq;
using NN = Demo.NiuNiu.Network;
using NZ = Demo.NiuZai.Network;
using FB = Demo.ForestBall.Network;

namespace GameServerStandIn
{
    public static partial class MiniGames
    {
        public abstract class TimedTable : Table
        {
            public bool Betting;
            public DateTime PhaseEnd = DateTime.MinValue;
            public readonly List<object> Records = new List<object>();
            // results held back for the client's phase (Hold), dropped when the table empties
            private Action held;
            private DateTime heldUntil;

            public override void Tick()
            {
                DateTime now = DateTime.Now;
                if (Players.Count == 0)
                {
                    Betting = false;
                    PhaseEnd = DateTime.MinValue;
                    held = null;
                    return;
                }
                if (PhaseEnd == DateTime.MinValue)
                {
                    PhaseEnd = now.AddSeconds(1);
                    return;
                }
                if (held != null && now >= heldUntil)
                {
                    Action send = held;
                    held = null;
                    send();
                }
                if (now < PhaseEnd) return;
                if (!Betting)
                {
                    foreach (Session p in Players) if (p.MiniRound != null) p.MiniRound.Bets.Clear();
                    Betting = true;
                    PhaseEnd = now.AddSeconds(BetSeconds);
                    StartBet();
                }
                else
                {
                    Betting = false;
                    PhaseEnd = now.AddSeconds(ResultSeconds);
                    Settle();
                    while (Records.Count > 20) Records.RemoveAt(0);
                }
            }

            /// <summary>
            /// Holds results back: send runs at until, unless the table empties first.
            /// </summary>
            protected void Hold(DateTime until, Action send)
            {
                held = send;
                heldUntil = until;
            }
            protected bool Holding { get { return held != null; } }
            /// <summary>
            /// When results held back for the client's phase of seconds go out: within the result
            /// phase, a second before its end at the latest.
            /// </summary>
            protected static DateTime SettleAfter(int seconds)
            {
                return DateTime.Now.AddSeconds(Math.Min(seconds, Math.Max(0, ResultSeconds - 1)));
            }
            protected abstract void StartBet();
            protected abstract void Settle();
            /// <summary>
            /// True when spot is a valid bet of this game.
            /// </summary>
            protected abstract bool ValidSpot(int spot);
            /// <summary>
            /// The most gold the player may have on the table (NiuNiu: a loss can be 5x the bet).
            /// </summary>
            protected virtual bool CanBet(Account a, long total, long bet) { return a.Gold >= bet; }

            protected override void OnEnter(Session s)
            {
                if (Betting) SendBetStart(s);
            }

            protected abstract void SendBetStart(Session s);

            /// <summary>
            /// Takes the bet into the round; returns false when refused.
            /// </summary>
            protected bool TakeBet(Session s, int spot, long bet)
            {
                Account a = s.Account;
                long total = s.MiniRound.Bets.Values.Sum();
                if (!Betting || bet <= 0 || !ValidSpot(spot) || !CanBet(a, total, bet)) return false;
                a.Gold -= bet;
                long have;
                s.MiniRound.Bets.TryGetValue(spot, out have);
                s.MiniRound.Bets[spot] = have + bet;
                return true;
            }

            protected Dictionary<int, long> AllBets()
            {
                Dictionary<int, long> all = new Dictionary<int, long>();
                foreach (Session p in Players)
                {
                    if (p.MiniRound == null) continue;
                    foreach (var kv in p.MiniRound.Bets)
                    {
                        long have;
                        all.TryGetValue(kv.Key, out have);
                        all[kv.Key] = have + kv.Value;
                    }
                }
                return all;
            }

            public override void Leave(Session s)
            {
                // Bets of a round left early stay on the table (they were taken at once).
                base.Leave(s);
            }
        }

        // ================================================================ NiuNiu

        /// <summary>
        /// Banker (site 1) against sites 2..5, five cards each. Hand types as the client draws them:
        /// 1 no bull, 2..10 bull 1..9, 11 bull-bull, 12 five faces, 13 four of a kind, 14 five small.
        /// </summary>
        public class NiuNiuTable : TimedTable
        {
            /// <summary>
            /// The client's compare and settlement clocks run 15 s each (OtherUIPanel.setclock2,
            /// setclock3): the results go out that long after the deal, the next bet as long after them.
            /// </summary>
            public static int PhaseSeconds = 15;

            public static int HandType(int[] cards)
            {
                int[] r = cards.Select(Rank).ToArray();
                if (r.All(x => x < 5) && r.Sum() <= 10) return 14;
                if (r.GroupBy(x => x).Any(g => g.Count() == 4)) return 13;
                if (r.All(x => x > 10)) return 12;
                int[] v = r.Select(x => Math.Min(10, x)).ToArray();
                int best = -1;
                for (int i = 0; i < 5; i++)
                    for (int j = i + 1; j < 5; j++)
                        for (int k = j + 1; k < 5; k++)
                        {
                            if ((v[i] + v[j] + v[k]) % 10 != 0) continue;
                            int rest = (v.Sum() - v[i] - v[j] - v[k]) % 10;
                            best = Math.Max(best, rest == 0 ? 10 : rest);
                        }
                if (best < 0) return 1;
                return best == 10 ? 11 : best + 1;
            }

            public static int Multiple(int type)
            {
                if (type >= 12) return 5;
                if (type == 11) return 3;
                if (type >= 9) return 2;
                return 1;
            }

            /// <summary>
            /// The highest card: rank first, then suit.
            /// </summary>
            private static int Top(int[] cards)
            {
                return cards.Max(c => Rank(c) * 4 + Suit(c));
            }

            /// <summary>
            /// True when hand a beats hand b (equal types: the higher top card).
            /// </summary>
            public static bool Beats(int[] a, int[] b)
            {
                int ta = HandType(a), tb = HandType(b);
                if (ta != tb) return ta > tb;
                return Top(a) > Top(b);
            }

            protected override bool ValidSpot(int spot) { return spot >= 2 && spot <= 5; }

            protected override bool CanBet(Account a, long total, long bet)
            {
                return (total + bet) * 5 <= a.Gold + total;
            }

            protected override void StartBet() { foreach (Session p in Players) SendBetStart(p); }
            protected override void SendBetStart(Session s) { s.SendGame(207); }

            public override void Request(Session s, uint sec, byte[] body)
            {
                switch (sec)
                {
                    case 210:
                        {
                            NN.NNUserBet req = Wire.Read<NN.NNUserBet>(body);
                            NN.NNUserBet rep = new NN.NNUserBet();
                            rep.userId = req.userId;
                            rep.betGold = TakeBet(s, req.userId, req.betGold) ? req.betGold : 0;
                            s.SendGame(211, rep);
                        }
                        break;
                    case 212:
                        {
                            Dictionary<int, long> all = AllBets();
                            List<NN.SysUserBet> list = new List<NN.SysUserBet>();
                            for (int site = 2; site <= 5; site++)
                            {
                                long n;
                                all.TryGetValue(site, out n);
                                list.Add(new NN.SysUserBet { userId = site, betGold = n });
                            }
                            s.SendGameList(213, list);
                        }
                        break;
                    case 214:
                        s.SendGame(215, Players.Count);
                        break;
                    case 216:
                        s.SendGameList(217, Records.Cast<NN.GameWinLostRecord>());
                        break;
                    default:
                        base.Request(s, sec, body);
                        break;
                }
            }

            protected override void Settle()
            {
                List<int> deck = Deck(Server.Rng);
                int[][] hands = new int[6][];
                List<NN.SysUserPokers> deal = new List<NN.SysUserPokers>();
                for (int site = 1; site <= 5; site++)
                {
                    hands[site] = deck.Skip((site - 1) * 5).Take(5).ToArray();
                    deal.Add(new NN.SysUserPokers { userId = site, pokers = hands[site], pokerType = HandType(hands[site]) });
                }
                NN.GameWinLostRecord rec = new NN.GameWinLostRecord { isWinLost = new int[4] };
                bool[] siteWins = new bool[6];
                for (int site = 2; site <= 5; site++)
                {
                    siteWins[site] = Beats(hands[site], hands[1]);
                    rec.isWinLost[site - 2] = siteWins[site] ? 1 : 0;
                }
                Records.Add(rec);
                // each player's area results and settlement (218, 209), paid at the deal and held
                // back for the compare phase, for the seats dealt this round
                Dictionary<Round, Action> pending = new Dictionary<Round, Action>();
                foreach (Session p in Players)
                {
                    p.SendGameList(208, deal);
                    Account a = p.Account;
                    List<NN.SelfBetResult> mine = new List<NN.SelfBetResult>();
                    long betTotal = 0, winTotal = 0;
                    for (int site = 2; site <= 5; site++)
                    {
                        long bet;
                        p.MiniRound.Bets.TryGetValue(site, out bet);
                        int mult = Multiple(HandType(siteWins[site] ? hands[site] : hands[1]));
                        long win = siteWins[site] ? bet * mult : -bet * mult;
                        betTotal += bet;
                        winTotal += win;
                        mine.Add(new NN.SelfBetResult { betUserId = site, isWinLost = siteWins[site] ? 1 : 0, multiple = mult, winGold = win });
                    }
                    a.Gold = Math.Max(0, a.Gold + betTotal + winTotal);
                    NN.GameWinLostResult result = new NN.GameWinLostResult { myBetGold = betTotal, myWinGold = winTotal, myGold = a.Gold };
                    pending[p.MiniRound] = () => { p.SendGameList(218, mine); p.SendGame(209, result); };
                    p.MiniRound.Bets.Clear();
                }
                DateTime settleAt = DateTime.Now.AddSeconds(PhaseSeconds);
                Hold(settleAt, () =>
                {
                    Action send;
                    foreach (Session p in Players) if (pending.TryGetValue(p.MiniRound, out send)) send();
                });
                PhaseEnd = settleAt.AddSeconds(PhaseSeconds);
            }
        }

        // ================================================================ NiuZai

        /// <summary>
        /// Red (slots 0-1) and blue (slots 7-8) each make the best five of their two cards and the
        /// board (slots 2-6). Types 1 high card .. 10 royal flush. Areas: 1 red wins, 2 tie, 3 blue
        /// wins, 4 winner with high card / pair, 5 two pair, 6 trips / straight / flush, 7 full house,
        /// 8 four of a kind or better.
        /// </summary>
        public class NiuZaiTable : TimedTable
        {
            public static readonly double[] AreaOdds = { 0, 2, 20, 2, 2.2, 3.1, 4.7, 20, 248 };
            private int[] cards;

            /// <summary>
            /// Type 1..10 and a comparable score of the best five of these cards; best gets their indexes.
            /// </summary>
            public static long Best(int[] seven, out int type, out int[] best)
            {
                long top = -1;
                type = 1;
                best = null;
                int n = seven.Length;
                for (int a = 0; a < n; a++) for (int b = a + 1; b < n; b++) for (int c = b + 1; c < n; c++)
                for (int d = c + 1; d < n; d++) for (int e = d + 1; e < n; e++)
                {
                    int[] idx = { a, b, c, d, e };
                    int t;
                    long sc = Score(idx.Select(i => seven[i]).ToArray(), out t);
                    if (sc > top) { top = sc; type = t; best = idx; }
                }
                return top;
            }

            public static long Score(int[] five, out int type)
            {
                // Ace high (14).
                int[] r = five.Select(c => Rank(c) == 1 ? 14 : Rank(c)).OrderByDescending(x => x).ToArray();
                bool flush = five.Select(Suit).Distinct().Count() == 1;
                bool straight = r.Distinct().Count() == 5 && (r[0] - r[4] == 4);
                if (r.SequenceEqual(new[] { 14, 5, 4, 3, 2 })) { straight = true; r = new[] { 5, 4, 3, 2, 1 }; }
                var groups = r.GroupBy(x => x).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
                int[] order = groups.SelectMany(g => g).ToArray();
                if (straight && flush) type = r[0] == 14 ? 10 : 9;
                else if (groups[0].Count() == 4) type = 8;
                else if (groups[0].Count() == 3 && groups[1].Count() == 2) type = 7;
                else if (flush) type = 6;
                else if (straight) type = 5;
                else if (groups[0].Count() == 3) type = 4;
                else if (groups[0].Count() == 2 && groups[1].Count() == 2) type = 3;
                else if (groups[0].Count() == 2) type = 2;
                else type = 1;
                long sc = type;
                foreach (int x in order) sc = sc * 16 + x;
                return sc;
            }

            public static int TypeArea(int type)
            {
                if (type <= 2) return 4;
                if (type == 3) return 5;
                if (type <= 6) return 6;
                if (type == 7) return 7;
                return 8;
            }

            protected override bool ValidSpot(int spot) { return spot >= 1 && spot <= 8; }

            protected override void StartBet()
            {
                cards = Deck(Server.Rng).Take(9).ToArray();
                foreach (Session p in Players)
                {
                    p.SendGame(208, cards[2]);
                    SendBetStart(p);
                }
            }

            protected override void SendBetStart(Session s) { s.SendGame(207); }

            public override void Request(Session s, uint sec, byte[] body)
            {
                switch (sec)
                {
                    case 210:
                        {
                            NZ.UserBet req = Wire.Read<NZ.UserBet>(body);
                            NZ.UserBet rep = new NZ.UserBet();
                            rep.userId = req.userId;
                            rep.betGold = TakeBet(s, req.userId, req.betGold) ? req.betGold : 0;
                            s.SendGame(211, rep);
                        }
                        break;
                    case 212:
                        {
                            Dictionary<int, long> all = AllBets();
                            List<NZ.UserBet> list = new List<NZ.UserBet>();
                            for (int area = 1; area <= 8; area++)
                            {
                                long n;
                                all.TryGetValue(area, out n);
                                list.Add(new NZ.UserBet { userId = area, betGold = n });
                            }
                            s.SendGameList(213, list);
                        }
                        break;
                    case 214:
                        s.SendGame(215, Players.Count);
                        break;
                    case 216:
                        {
                            // the client's nine dots read the list from its start, the newest last
                            // (NiuZai/View/TrendPanel.cs:26-28, 47-56, 64-78): the last nine rounds, 0 (no dot) before them
                            List<int> trend = Records.Cast<int>().Reverse().Take(9).Reverse().ToList();
                            while (trend.Count < 9) trend.Insert(0, 0);
                            s.SendGame(217, Wire.ListToBytes(trend));
                        }
                        break;
                    default:
                        base.Request(s, sec, body);
                        break;
                }
            }

            protected override void Settle()
            {
                if (cards == null) cards = Deck(Server.Rng).Take(9).ToArray();
                int[] redSeven = { cards[0], cards[1], cards[2], cards[3], cards[4], cards[5], cards[6] };
                int[] blueSeven = { cards[7], cards[8], cards[2], cards[3], cards[4], cards[5], cards[6] };
                int[] redSlots = { 0, 1, 2, 3, 4, 5, 6 };
                int[] blueSlots = { 7, 8, 2, 3, 4, 5, 6 };
                int redType, blueType;
                int[] redBest, blueBest;
                long red = Best(redSeven, out redType, out redBest);
                long blue = Best(blueSeven, out blueType, out blueBest);
                int winner = red > blue ? 1 : red < blue ? 3 : 2;
                int[] win = new int[9];
                for (int i = 0; i < 9; i++) win[i] = -1;
                int[] bestIdx = winner == 3 ? blueBest : redBest;
                int[] slots = winner == 3 ? blueSlots : redSlots;
                for (int i = 0; i < 5; i++) win[i] = slots[bestIdx[i]];
                int typeArea = TypeArea(winner == 3 ? blueType : redType);
                Records.Add(winner);
                foreach (Session p in Players)
                {
                    Account a = p.Account;
                    long paid = 0;
                    foreach (var kv in p.MiniRound.Bets)
                    {
                        int area = kv.Key;
                        bool hit = area == winner || area == typeArea;
                        if (winner == 2 && (area == 1 || area == 3)) paid += kv.Value; // a tie hands back red and blue bets
                        else if (hit) paid += (long)(kv.Value * AreaOdds[area]);
                    }
                    a.Gold += paid;
                    p.SendGame(209, new NZ.NiuzaiCountResult
                    {
                        pokerList = (int[])cards.Clone(), winPokerList = win, redType = redType, blueType = blueType,
                        winner = winner, winGold = paid, userGold = a.Gold,
                    });
                    p.MiniRound.Bets.Clear();
                }
                cards = null;
            }
        }

        // ================================================================ ForestBall

        /// <summary>
        /// Spots: colour 0 red / 1 yellow / 2 green x animal 0..3 at the odds below, and
        /// banker/player/tie (colour 9, animal = zxh 0..2). The draw picks one of the client's four
        /// lights (colour 0..3, 3 = big three: every colour) and, on a colour light, one of its five
        /// animal results (0..3, 4 = big four: every animal), and a zxh; both specials are not normal
        /// (isNormal 0, ForestBall/View/RotatePanel.cs:84-100). A spot pays bet x odds when its colour
        /// and its animal are in the result (zxh: its type matches).
        /// </summary>
        public class ForestBallTable : TimedTable
        {
            public static readonly int[,] Odds = { { 46, 23, 13, 8 }, { 40, 20, 11, 7 }, { 35, 17, 10, 6 } };
            public static readonly int[] ZxhOdds = { 2, 2, 8 };
            public const int SettleDelaySeconds = 8;

            protected override bool ValidSpot(int spot)
            {
                if (spot >= 100) return spot - 100 <= 2;
                return spot >= 0 && spot < 12;
            }

            private static int SpotOf(int colorType, int animalType)
            {
                return colorType == 9 ? 100 + animalType : colorType * 4 + animalType;
            }

            private List<FB.GameData> Data()
            {
                List<FB.GameData> list = new List<FB.GameData>();
                list.Add(new FB.GameData { dateType = 0, data = Betting ? 1 : Holding ? 2 : 0 });
                list.Add(new FB.GameData { dateType = 1, data = Math.Max(0, (long)(PhaseEnd - DateTime.Now).TotalSeconds) });
                for (int c = 0; c < 3; c++)
                    for (int an = 0; an < 4; an++) list.Add(new FB.GameData { dateType = 10 + c * 4 + an, data = Odds[c, an] });
                for (int z = 0; z < 3; z++) list.Add(new FB.GameData { dateType = 30 + z, data = ZxhOdds[z] });
                return list;
            }

            protected override void StartBet() { foreach (Session p in Players) SendBetStart(p); }
            protected override void SendBetStart(Session s) { s.SendGameList(207, Data()); }

            public override void Request(Session s, uint sec, byte[] body)
            {
                switch (sec)
                {
                    case 202:
                        s.SendGameList(203, Data());
                        break;
                    case 210:
                        {
                            FB.SLWHUserBet req = Wire.Read<FB.SLWHUserBet>(body);
                            FB.SLWHUserBet rep = req;
                            if (!TakeBet(s, SpotOf(req.colorType, req.animalType), req.betGold)) rep.betGold = 0;
                            s.SendGame(211, rep);
                        }
                        break;
                    case 212:
                        {
                            List<FB.SLWHUserBet> list = new List<FB.SLWHUserBet>();
                            foreach (var kv in AllBets())
                            {
                                FB.SLWHUserBet b = new FB.SLWHUserBet();
                                b.colorType = kv.Key >= 100 ? 9 : kv.Key / 4;
                                b.animalType = kv.Key >= 100 ? kv.Key - 100 : kv.Key % 4;
                                b.betGold = kv.Value;
                                list.Add(b);
                            }
                            s.SendGameList(213, list);
                        }
                        break;
                    case 214:
                        s.SendGame(215, Players.Count);
                        break;
                    case 216:
                        s.SendGameList(217, Records.Cast<FB.GameResultLog>());
                        break;
                    default:
                        base.Request(s, sec, body);
                        break;
                }
            }

            protected override void Settle()
            {
                FB.GameResult r = new FB.GameResult();
                r.colorType = Server.Rng.Next(4);
                r.animalType = Server.Rng.Next(r.colorType == 3 ? 4 : 5);
                r.zxhType = Server.Rng.Next(10) == 0 ? 2 : Server.Rng.Next(2);
                r.isNormal = r.colorType < 3 && r.animalType < 4 ? 1 : 0;
                foreach (Session p in Players) p.SendGameList(208, new List<FB.GameResult> { r });
                Records.Add(new FB.GameResultLog { colorType = r.colorType, animalType = r.animalType, zxhType = r.zxhType });
                // paid at the draw; the settlement (209) held back for the wheel, for the seats of this draw
                List<FB.GameUserResult> results = Pay(r);
                HashSet<Round> drawn = new HashSet<Round>(Players.Select(p => p.MiniRound));
                // the rank rows: the client lists the winners in the order given (ForestBall/View/ResultPanel.cs)
                Hold(SettleAfter(SettleDelaySeconds), () =>
                {
                    foreach (Session p in Players) if (drawn.Contains(p.MiniRound)) p.SendGameList(209, results.OrderByDescending(x => x.winGold));
                });
            }

            private List<FB.GameUserResult> Pay(FB.GameResult r)
            {
                List<FB.GameUserResult> results = new List<FB.GameUserResult>();
                foreach (Session p in Players)
                {
                    Account a = p.Account;
                    long bet = 0, paid = 0;
                    foreach (var kv in p.MiniRound.Bets)
                    {
                        bet += kv.Value;
                        if (kv.Key >= 100)
                        {
                            if (kv.Key - 100 == r.zxhType) paid += kv.Value * ZxhOdds[r.zxhType];
                        }
                        else if ((r.colorType == 3 || kv.Key / 4 == r.colorType) && (r.animalType == 4 || kv.Key % 4 == r.animalType))
                        {
                            paid += kv.Value * Odds[kv.Key / 4, kv.Key % 4];
                        }
                    }
                    a.Gold += paid;
                    results.Add(new FB.GameUserResult { userId = a.Id, nick = a.Nick, betGold = bet, winGold = paid - bet, userGold = a.Gold });
                    p.MiniRound.Bets.Clear();
                }
                return results;
            }
        }
    }
}
