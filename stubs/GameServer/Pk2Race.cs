// Game server stand-in: head-to-head (Pk2DanTou 500-503, content "pk2"). In the lobby two players
// take the two seats of a table (9 -> 10, 11 to everyone in the game; 12 -> 13, 14), say ready
// (21 -> 22, 23); when both are ready the round starts at that table (16 to each, the room's
// entry pushes, 17 for each player, 24). Each has the same bullets; catches add round score
// (26 -> 27 time left, 28 -> 29 ranking). When both have spent their bullets or the time is up
// the round is ranked: 25, 30 (results with the rewards paid), 31 (the purse). 18 -> 19 leaves
// the round table (20).
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Buyu.Network;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public partial class FishRoom
    {
        public const int Pk2Seats = 2;

        public bool IsPk2 { get { return IsPk2Type(Game); } }
        /// <summary>
        /// The lobby seats of this table and their ready state (1 = ready).
        /// </summary>
        public readonly Session[] Pk2Waiting = new Session[Pk2Seats];
        public readonly int[] Pk2Ready = new int[Pk2Seats];

        public static bool IsPk2Type(GameConfigEntry g)
        {
            return g != null && g.gameType >= 500 && g.gameType <= 503;
        }

        private InTableUser Pk2User(int seatId)
        {
            Session p = Pk2Waiting[seatId];
            return new InTableUser { userId = p.Account.Id, tableId = TableId, seatId = seatId, status = Pk2Ready[seatId], nick = p.Account.Nick };
        }

        private static IEnumerable<Session> InGame(GameServer server, GameConfigEntry g)
        {
            return server.Sessions.Where(p => p.Account != null && p.Game != null && p.Game.gameId == g.gameId);
        }

        /// <summary>
        /// The lobby table and seat s waits at, or null.
        /// </summary>
        private static FishRoom Pk2TableOf(Session s, out int seatId)
        {
            seatId = -1;
            for (int t = 1; t <= s.Server.Content.pk2.tables; t++)
            {
                FishRoom r = Get(s.Server, s.Game, t);
                seatId = Array.IndexOf(r.Pk2Waiting, s);
                if (seatId >= 0) return r;
            }
            return null;
        }

        /// <summary>
        /// s leaves its lobby seat (everyone in the game is told, 14).
        /// </summary>
        public static bool Pk2Stand(Session s)
        {
            int seatId;
            FishRoom r = Pk2TableOf(s, out seatId);
            if (r == null) return false;
            InTableUser u = r.Pk2User(seatId);
            r.Pk2Waiting[seatId] = null;
            r.Pk2Ready[seatId] = 0;
            foreach (Session p in InGame(s.Server, s.Game)) p.SendGame(14, u);
            return true;
        }

        /// <summary>
        /// The head-to-head codes; false leaves the code to the common handler.
        /// </summary>
        private static bool Pk2Handle(Session s, uint sec, byte[] body)
        {
            GameServer server = s.Server;
            Pk2Config pk = server.Content.pk2;
            switch (sec)
            {
                case 1: // leaving the server frees the lobby seat too
                    Pk2Stand(s);
                    return false;
                case 3:
                    s.SendGame(4, new RaceInfo { bulletCount = pk.bulletCount, totalTime = pk.totalTime, maxTableId = pk.tables, startTime = pk.startTime, endTime = pk.endTime });
                    return true;
                case 5:
                    {
                        List<RaceReward> list = new List<RaceReward>();
                        foreach (RaceRewardEntry r in pk.rewards)
                            for (int rank = r.rankBegin; rank <= r.rankEnd; rank++) list.Add(new RaceReward { rank = rank, itemId = r.itemId, itemNum = r.itemNum });
                        s.SendGameList(6, list);
                    }
                    return true;
                case 7:
                    {
                        List<InTableUser> list = new List<InTableUser>();
                        for (int t = 1; t <= pk.tables; t++)
                        {
                            FishRoom r = Get(server, s.Game, t);
                            for (int i = 0; i < Pk2Seats; i++) if (r.Pk2Waiting[i] != null) list.Add(r.Pk2User(i));
                        }
                        s.SendGameList(8, list);
                    }
                    return true;
                case 9: // sit at a lobby table
                    {
                        GameTableRequest req = Wire.Read<GameTableRequest>(body);
                        int had;
                        if (req.tableId < 1 || req.tableId > pk.tables || req.seatId < 0 || req.seatId >= Pk2Seats) { s.SendGame(10, Ok(false, "桌子不存在")); return true; }
                        if (Pk2TableOf(s, out had) != null || s.Room != null) { s.SendGame(10, Ok(false, "请先离开当前的桌子")); return true; }
                        FishRoom r = Get(server, s.Game, req.tableId);
                        if (r.Pk2Waiting[req.seatId] != null || r.PlayerCount > 0) { s.SendGame(10, Ok(false, "座位已有人")); return true; }
                        r.Pk2Waiting[req.seatId] = s;
                        r.Pk2Ready[req.seatId] = 0;
                        s.SendGame(10, Ok(true, string.Empty));
                        InTableUser u = r.Pk2User(req.seatId);
                        foreach (Session p in InGame(server, s.Game)) p.SendGame(11, u);
                    }
                    return true;
                case 12: // stand up
                    s.SendGame(13, Pk2Stand(s) ? Ok(true, string.Empty) : Ok(false, "不在桌子上"));
                    return true;
                case 21: // ready (1) or not (0); both ready starts the round
                    {
                        int seatId;
                        FishRoom r = Pk2TableOf(s, out seatId);
                        if (r == null) { s.SendGame(22, Ok(false, "不在桌子上")); return true; }
                        r.Pk2Ready[seatId] = body.Length >= 4 && BitConverter.ToInt32(body, 0) == 1 ? 1 : 0;
                        s.SendGame(22, Ok(true, string.Empty));
                        UserReadyStatus st = new UserReadyStatus { userId = s.Account.Id, status = r.Pk2Ready[seatId] };
                        foreach (Session p in InGame(server, s.Game)) p.SendGame(23, st);
                        if (r.Pk2Waiting.All(p => p != null) && r.Pk2Ready.All(x => x == 1)) r.StartPk2Round();
                    }
                    return true;
                case 26:
                    s.SendGame(27, new SLeaveTime { seconds = s.Room == null ? 0 : s.Room.LeftSeconds() });
                    return true;
                case 28:
                    if (s.Room != null) s.SendGameList(29, s.Room.Ranking().Select(p => new SRaceRank { userId = p.Account.Id, nick = p.Account.Nick, leaveBulletCount = Math.Max(0, p.Seat.BulletsLeft), raceGold = p.Seat.Jifen }));
                    return true;
                case 18: // leave the round table
                    if (s.Room != null) s.Room.Leave(s, true);
                    s.SendGame(19, Ok(true, string.Empty));
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Both seats are ready: they stand up in the lobby and sit at the round table, which starts now.
        /// </summary>
        private void StartPk2Round()
        {
            Session[] both = (Session[])Pk2Waiting.Clone();
            foreach (Session p in both) Pk2Stand(p);
            raceOver = false;
            raceScores.Clear();
            RaceEndsAt = DateTime.Now.AddSeconds(Server.Content.pk2.totalTime);
            for (int i = 0; i < both.Length; i++) Sit(both[i], i);
            foreach (Session p in both) Broadcast(17, new UserMessage { userId = p.Account.Id });
            Broadcast(24, null);
            Server.Log("   head-to-head round at " + Game.gameId + "/" + TableId);
        }

        private void Pk2Seat(FishSeat seat)
        {
            seat.BulletsLeft = Server.Content.pk2.bulletCount;
            seat.Jifen = 0;
        }

        /// <summary>
        /// Ends the round when every seat has spent its bullets (a moment after the last shot) or the time is up.
        /// </summary>
        private void Pk2Tick()
        {
            if (raceOver) return;
            DateTime now = DateTime.Now;
            bool allSpent = Players.Where(p => p != null).All(p => p.Seat.BulletsLeft <= 0 && p.Seat.RaceOverAt <= now);
            if (!allSpent && now < RaceEndsAt) return;
            List<SReportRaceResult> results = RankRace(Server.Content.pk2.rewards);
            foreach (Session p in Players)
            {
                if (p == null) continue;
                p.SendGame(25);
                p.SendGameList(30, results);
                p.SendGame(31, Hall.SelfInfo(p.Account));
            }
            Server.Log("   head-to-head " + Game.gameId + "/" + TableId + " over: " + string.Join(", ", results.Select(r => r.rank + ":" + r.userId + "=" + r.raceGold)));
        }
    }
}
