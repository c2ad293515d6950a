// Game server stand-in: the race rooms of the fishing game (DuiKang 100-103, DuiKangLiQuan 200-203).
// Sign up for the race's fee (3 -> 4 race info, 5 -> 6 rewards, 8 sign up, 10 quit, 7 the number
// signed up); once enough have signed up the client enters (14 -> 15, scene "BuyuRace"). Everyone
// gets the same bullets; catches add race score; when every bullet is spent or the time is up the
// table is ranked (24) and the rewards paid. 20 -> 21 time left, 22 -> 23 ranking, 17 -> 18 leave.
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Buyu.Network;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public partial class FishRoom
    {
        public bool IsRace { get { return IsRaceType(Game); } }
        public DateTime RaceEndsAt = DateTime.MaxValue;
        private bool raceOver;
        /// <summary>
        /// Results of this table's race by user (kept when a player leaves early).
        /// </summary>
        private readonly Dictionary<uint, long> raceScores = new Dictionary<uint, long>();

        public static bool IsRaceType(GameConfigEntry g)
        {
            return g != null && g.gameType >= 100 && g.gameType < 300;
        }

        private static HashSet<uint> Signups(GameServer server, GameConfigEntry g)
        {
            HashSet<uint> set;
            if (!server.RaceSignups.TryGetValue(g.gameId, out set))
            {
                set = new HashSet<uint>();
                server.RaceSignups[g.gameId] = set;
            }
            return set;
        }

        private static void TellSignupCount(GameServer server, GameConfigEntry g)
        {
            int n = Signups(server, g).Count;
            foreach (Session p in server.Sessions)
            {
                if (p.Account != null && p.Game != null && p.Game.gameId == g.gameId && p.Room == null) p.SendGame(7, n);
            }
        }

        /// <summary>
        /// The race lobby and the race-only codes; false leaves the code to the common handler.
        /// </summary>
        private static bool RaceHandle(Session s, uint sec, byte[] body)
        {
            GameServer server = s.Server;
            RaceConfig rc = server.Content.race;
            Account a = s.Account;
            HashSet<uint> signed = Signups(server, s.Game);
            switch (sec)
            {
                case 1: // leaving the race server gives the fee back when not raced yet
                    if (signed.Remove(a.Id)) { a.Gold += rc.signUpGold; TellSignupCount(server, s.Game); }
                    return false;
                case 3:
                    s.SendGame(4, new SManRenRaceInfo { signUpGold = rc.signUpGold, name = s.Game.name, peopleNum = rc.peopleNum, limitBulletCount = rc.limitBulletCount });
                    return true;
                case 5:
                    s.SendGameList(6, rc.rewards.Select(x => new SRaceReward { rankBegin = x.rankBegin, rankEnd = x.rankEnd, itemId = x.itemId, itemNum = x.itemNum }));
                    return true;
                case 8:
                    if (signed.Contains(a.Id)) s.SendGame(9, Ok(false, "已经报名了"));
                    else if (a.Gold < rc.signUpGold) s.SendGame(9, Ok(false, "金币不足"));
                    else
                    {
                        a.Gold -= rc.signUpGold;
                        signed.Add(a.Id);
                        s.SendGame(9, Ok(true, string.Empty));
                        s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
                        TellSignupCount(server, s.Game);
                    }
                    return true;
                case 10:
                    if (!signed.Remove(a.Id)) s.SendGame(11, Ok(false, "没有报名"));
                    else
                    {
                        a.Gold += rc.signUpGold;
                        s.SendGame(11, Ok(true, string.Empty));
                        s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
                        TellSignupCount(server, s.Game);
                    }
                    return true;
                case 14: // enter the race table (signed up, and enough players signed up)
                    {
                        if (!signed.Contains(a.Id)) { s.SendGame(15, Ok(false, "请先报名")); return true; }
                        if (signed.Count < rc.peopleNum) { s.SendGame(15, Ok(false, "人数不足")); return true; }
                        if (s.Room != null) s.Room.Leave(s, true);
                        FishRoom room = null;
                        int seatId = -1;
                        for (int t = 1; t <= TableCount(s.Game) && seatId < 0; t++)
                        {
                            room = Get(server, s.Game, t);
                            seatId = room.raceOver || room.RaceEndsAt != DateTime.MaxValue && room.PlayerCount > 0 && room.RaceEndsAt < DateTime.Now ? -1 : room.FreeSeat(-1);
                        }
                        if (seatId < 0) { s.SendGame(15, Ok(false, "房间已满")); return true; }
                        signed.Remove(a.Id);
                        room.Sit(s, seatId);
                        TellSignupCount(server, s.Game);
                    }
                    return true;
                case 17: // leave the race table
                    if (s.Room != null) s.Room.Leave(s, true);
                    s.SendGame(18, Ok(true, string.Empty));
                    return true;
                case 20:
                    s.SendGame(21, new SLeaveTime { seconds = s.Room == null ? 0 : s.Room.LeftSeconds() });
                    return true;
                case 22:
                    if (s.Room != null) s.SendGameList(23, s.Room.Ranking().Select(p => new SRaceRank { userId = p.Account.Id, nick = p.Account.Nick, leaveBulletCount = Math.Max(0, p.Seat.BulletsLeft), raceGold = p.Seat.Jifen }));
                    return true;
            }
            return false;
        }

        private List<Session> Ranking()
        {
            return Players.Where(p => p != null).OrderByDescending(p => p.Seat.Jifen).ThenBy(p => p.Account.Id).ToList();
        }

        /// <summary>
        /// Ends the race when every seat has spent its bullets (a moment after the last shot) or the time is up.
        /// </summary>
        private void RaceTick()
        {
            if (raceOver) return;
            DateTime now = DateTime.Now;
            bool allSpent = Players.Where(p => p != null).All(p => p.Seat.BulletsLeft <= 0 && p.Seat.RaceOverAt <= now);
            if (!allSpent && now < RaceEndsAt) return;
            FinishRaceTable();
        }

        /// <summary>
        /// Seconds left in the race (race 20, head-to-head 26): none before it starts or once it is over.
        /// </summary>
        public int LeftSeconds()
        {
            return raceOver || RaceEndsAt == DateTime.MaxValue ? 0 : Math.Max(0, (int)(RaceEndsAt - DateTime.Now).TotalSeconds);
        }

        private void RaceLeave(Session s)
        {
            if (!raceOver) raceScores[s.Account.Id] = s.Seat.Jifen;
        }

        /// <summary>
        /// Ends the race: ranks everyone who raced at this table by score and pays the rewards of their ranks.
        /// </summary>
        private List<SReportRaceResult> RankRace(List<RaceRewardEntry> rewards)
        {
            raceOver = true;
            foreach (Session p in Players) if (p != null) raceScores[p.Account.Id] = p.Seat.Jifen;
            List<SReportRaceResult> results = new List<SReportRaceResult>();
            int rank = 0;
            foreach (KeyValuePair<uint, long> kv in raceScores.OrderByDescending(x => x.Value).ThenBy(x => x.Key))
            {
                rank++;
                SReportRaceResult r = new SReportRaceResult { rank = rank, userId = kv.Key, raceGold = kv.Value };
                RaceRewardEntry rw = rewards.FirstOrDefault(x => r.rank >= x.rankBegin && r.rank <= x.rankEnd);
                Account acc = Server.FindAccount(kv.Key);
                if (rw != null && acc != null)
                {
                    r.itemId = rw.itemId;
                    r.itemNum = rw.itemNum;
                    acc.AddItem(rw.itemId, rw.itemNum);
                }
                results.Add(r);
            }
            return results;
        }

        /// <summary>
        /// Ranks everyone who raced at this table, pays the rewards of the race config, tells the seated players.
        /// </summary>
        private void FinishRaceTable()
        {
            List<SReportRaceResult> results = RankRace(Server.Content.race.rewards);
            foreach (Session p in Players)
            {
                if (p == null) continue;
                p.SendGameList(24, results);
                p.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(p.Account));
            }
            Server.Log("   race " + Game.gameId + "/" + TableId + " over: " + string.Join(", ", results.Select(r => r.rank + ":" + r.userId + "=" + r.raceGold)));
        }

        /// <summary>
        /// A new race at this table once it is empty again.
        /// </summary>
        private void ResetRaceIfEmpty()
        {
            if (PlayerCount > 0) return;
            raceOver = false;
            RaceEndsAt = DateTime.MaxValue;
            raceScores.Clear();
        }
    }
}
