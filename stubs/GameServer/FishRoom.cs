// Game server stand-in: the fishing game (first cmd = the room's game id). Tables of 4 seats; fish are
// spawned on the client's own path ids (Demo.Buyu.Model.FishPath, shared), each shot costs the cannon
// multiple, a reported hit catches a fish with chance CatchScale/value and pays value x multiple.
// Items: lock (96), bomb (95: catches up to BombFish fish), freeze (97: FreezeSeconds, no spawns).
using System;
using System.Collections.Generic;
using System.Linq;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Network;
using Demo.Lib;

namespace GameServerStandIn
{
    public class FishSeat
    {
        public int SeatId;
        public int BulletType;
        public int CannonId = 1;
        /// <summary>
        /// Live bullets: bullet id -> cannon multiple paid.
        /// </summary>
        public readonly Dictionary<int, int> Bullets = new Dictionary<int, int>();
        public readonly Queue<int> BulletOrder = new Queue<int>();
        public int LockFishId = -1;
        /// <summary>
        /// The lock item in use (0: the plain lock 96; 103/104 power locks), the armed warhead item
        /// (0: none), catches toward the energy cannon and when it goes off (MaxValue: off).
        /// </summary>
        public int LockType;
        public int ReadyDanTou;
        public int Catches;
        public DateTime EnergyUntil = DateTime.MaxValue;
        /// <summary>
        /// DaJiang (big prize): bullets left, score, when the round ends for this seat.
        /// </summary>
        public int BulletsLeft;
        public long Jifen;
        public DateTime RaceOverAt = DateTime.MaxValue;
    }

    public class LiveFish
    {
        public int Id;
        public int Type;
        public int Value;
        public int PathId;
        public long StartTicks;
        public long EndTicks;
    }

    public partial class FishRoom
    {
        public const int Seats = 4;
        public const int MaxLiveBullets = 60;

        public readonly GameServer Server;
        public readonly GameConfigEntry Game;
        public readonly int TableId;
        public readonly Session[] Players = new Session[Seats];
        public readonly Dictionary<int, LiveFish> Fish = new Dictionary<int, LiveFish>();
        private int nextFishId = 1;
        /// <summary>
        /// Password rooms: the table's password once set (null = open), and who is setting one.
        /// </summary>
        public string Password;
        public uint LockingUser;

        public FishRoom(GameServer server, GameConfigEntry game, int tableId)
        {
            Server = server;
            Game = game;
            TableId = tableId;
        }

        /// <summary>
        /// DaJiang rooms (game type 300): a shot costs a race bullet, a catch adds race score.
        /// </summary>
        public bool IsDaJiang { get { return Game.gameType == (int)Demo.Common.Model.GameType.DaJiang; } }
        /// <summary>
        /// Second codes that differ by mode: enter reply, someone left, leave-table reply.
        /// </summary>
        public static uint EnterReplySec(GameConfigEntry g) { return g.gameType == 300 ? 4u : IsRaceType(g) ? 15u : IsPk2Type(g) ? 16u : 6u; }
        public uint LeftReportSec { get { return IsDaJiang ? 8u : IsRace ? 19u : IsPk2 ? 20u : 10u; } }
        /// <summary>
        /// Rooms where shots spend race bullets instead of gold and catches add race score.
        /// </summary>
        public bool UsesRaceBullets { get { return IsDaJiang || IsRace || IsPk2; } }

        public int PlayerCount
        {
            get
            {
                int n = 0;
                foreach (Session p in Players) if (p != null) n++;
                return n;
            }
        }

        private static long Key(int gameId, int tableId)
        {
            return ((long)gameId << 32) | (uint)tableId;
        }

        public static FishRoom Get(GameServer server, GameConfigEntry g, int tableId)
        {
            FishRoom r;
            if (!server.FishRooms.TryGetValue(Key(g.gameId, tableId), out r))
            {
                r = new FishRoom(server, g, tableId);
                server.FishRooms[Key(g.gameId, tableId)] = r;
            }
            return r;
        }

        private static int TableCount(GameConfigEntry g)
        {
            return g.tables > 0 ? g.tables : 20;
        }

        // ------------------------------------------------------------ requests

        public static void Handle(Session s, uint sec, byte[] body)
        {
            GameServer server = s.Server;
            FishRoom room = s.Room;
            if (IsRaceType(s.Game) && RaceHandle(s, sec, body)) return;
            if (IsPk2Type(s.Game) && Pk2Handle(s, sec, body)) return;
            switch (sec)
            {
                case 1: // leave the game server
                    if (room != null) room.Leave(s, true);
                    s.SendGame(2, Ok(true, string.Empty));
                    s.Game = null;
                    return;
                case 3: // table list: players per table (4 = full)
                    {
                        List<byte> fill = new List<byte>();
                        // Entry k is table k + 1: the client numbers its table rows from 1.
                        for (int t = 1; t <= TableCount(s.Game); t++)
                        {
                            FishRoom r;
                            server.FishRooms.TryGetValue(Key(s.Game.gameId, t), out r);
                            fill.Add((byte)(r == null ? 0 : r.PlayerCount));
                        }
                        s.SendGame(4, fill.ToArray());
                    }
                    return;
                case 5: // enter a table
                    Enter(s, Wire.Read<GameTableRequest>(body));
                    return;
                case 8: // leave the table
                case 6: // DaJiang: leave the table
                    if (sec == 6 && s.Game.gameType != 300) break;
                    if (room != null) room.Leave(s, true);
                    s.SendGame(sec == 6 ? 7u : 9u, Ok(true, string.Empty));
                    // off the table the game is no longer running for this user (the arena's resume asks for it)
                    s.Game = null;
                    return;
                case 12: // password rooms: the locked tables
                    {
                        List<TableLockState> list = new List<TableLockState>();
                        for (int t = 1; t <= TableCount(s.Game); t++)
                        {
                            FishRoom r;
                            server.FishRooms.TryGetValue(Key(s.Game.gameId, t), out r);
                            if (r != null && r.Password != null) list.Add(new TableLockState { tableId = t, state = 1 });
                        }
                        s.SendGameList(13, list);
                    }
                    return;
                case 15: // start (1) or give up (0) setting a password on an empty table
                    {
                        TableLockState req = Wire.Read<TableLockState>(body);
                        if (req.tableId < 1 || req.tableId > TableCount(s.Game)) { s.SendGame(16, Ok(false, "桌子不存在")); return; }
                        FishRoom r = Get(server, s.Game, req.tableId);
                        ResultResponse rep;
                        if (req.state == 0)
                        {
                            if (r.LockingUser == s.Account.Id) r.LockingUser = 0;
                            rep = Ok(true, string.Empty);
                        }
                        else if (r.PlayerCount > 0 || r.Password != null || (r.LockingUser != 0 && r.LockingUser != s.Account.Id)) rep = Ok(false, "该桌不能加密");
                        else
                        {
                            r.LockingUser = s.Account.Id;
                            rep = Ok(true, string.Empty);
                            rep.reasonCode = req.tableId;
                        }
                        s.SendGame(16, rep);
                    }
                    return;
                case 17: // set the password (then the client enters with it)
                    {
                        TableLockPassword req = Wire.Read<TableLockPassword>(body);
                        FishRoom r = req.tableId >= 1 && req.tableId <= TableCount(s.Game) ? Get(server, s.Game, req.tableId) : null;
                        string pwd = (req.password ?? string.Empty).Trim();
                        if (r == null || r.LockingUser != s.Account.Id) s.SendGame(18, Ok(false, "请先选择要加密的桌子"));
                        else if (pwd.Length == 0) s.SendGame(18, Ok(false, "密码不能为空"));
                        else
                        {
                            r.Password = pwd;
                            r.LockingUser = 0;
                            s.SendGame(18, Ok(true, string.Empty));
                            r.TellLockState(1);
                        }
                    }
                    return;
                case 19: // enter a table with a password (empty for an open table)
                    {
                        TableLockPassword req = Wire.Read<TableLockPassword>(body);
                        if (req.tableId < 1 || req.tableId > TableCount(s.Game)) { s.SendGame(20, Ok(false, "桌子不存在")); return; }
                        FishRoom r = Get(server, s.Game, req.tableId);
                        int seatId = r.FreeSeat(-1);
                        if (r.Password != null && r.Password != (req.password ?? string.Empty).Trim()) s.SendGame(20, Ok(false, "密码错误"));
                        else if (seatId < 0) s.SendGame(20, Ok(false, "房间已满"));
                        else
                        {
                            if (room != null) room.Leave(s, true);
                            s.SendGame(20, Ok(true, string.Empty));
                            r.Sit(s, seatId);
                        }
                    }
                    return;
                case 203: // clock check
                    {
                        CMDSTimeCheck req = Wire.Read<CMDSTimeCheck>(body);
                        CMDSTimeCheck rep = new CMDSTimeCheck();
                        rep.clientTime = req.clientTime;
                        rep.serverTime = DateTime.Now.Ticks;
                        s.SendGame(204, rep);
                    }
                    return;
                case 501: // GET_USER_COMMON_INFO_REQUEST
                    s.SendGame(500, Hall.SelfInfo(s.Account));
                    return;
            }
            if (room == null || s.Seat == null)
            {
                server.Log("   not at a table; dropped");
                return;
            }
            room.HandleAtTable(s, sec, body);
        }

        private void HandleAtTable(Session s, uint sec, byte[] body)
        {
            FishSeat seat = s.Seat;
            Account a = s.Account;
            switch (sec)
            {
                case 208: // change cannon
                    {
                        int cannonId = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 1;
                        // only a cannon the user owns (and has not outlived)
                        long until;
                        if (!a.Cannons.TryGetValue(cannonId, out until) || (until != 0 && until < DateTimeOffset.UtcNow.ToUnixTimeSeconds()))
                        {
                            s.SendGame(209, Ok(false, "没有这个炮台"));
                            break;
                        }
                        seat.CannonId = a.CannonId = cannonId;
                        s.SendGame(209, Ok(true, string.Empty));
                        CMDSChangeCannon c = new CMDSChangeCannon();
                        c.userId = a.Id;
                        c.cannonId = seat.CannonId;
                        Broadcast(210, c);
                    }
                    break;
                case 211: // multiple +1 / -1
                    {
                        int step = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 1;
                        int lo = MinIndex(), hi = MaxIndex();
                        int next = seat.BulletType + (step >= 0 ? 1 : -1);
                        // The +/- buttons wrap round inside the room's range.
                        if (next > hi) next = lo;
                        if (next < lo) next = hi;
                        SetBulletType(s, next);
                    }
                    break;
                case 240: // highest multiple the user may use here
                case 241:
                    SetBulletType(s, UsableMaxIndex(a));
                    break;
                case 242: // lowest multiple of the room
                    SetBulletType(s, MinIndex());
                    break;
                case 214: // fire
                    Fire(s, Wire.Read<CMDCFire>(body));
                    break;
                case 271: // a bullet of this user hit a fish
                    Hit(s, Wire.Read<CMDCFishCollision>(body));
                    break;
                case 221: // lock a fish
                    {
                        int fishId = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : -1;
                        // A fish this table sent is locked as asked (it may just be swimming off);
                        // no fish named: the biggest one, or -1 when there is none.
                        if (fishId <= 0 || fishId >= nextFishId) fishId = BiggestFish();
                        seat.LockFishId = fishId;
                        LockFish l = new LockFish();
                        l.userId = a.Id;
                        l.fishId = fishId;
                        l.lockType = seat.LockType;
                        Broadcast(222, l);
                    }
                    break;
                case 223: // unlock
                    {
                        seat.LockFishId = -1;
                        seat.LockType = 0;
                        LockFish l = new LockFish();
                        l.userId = a.Id;
                        l.fishId = -1;
                        Broadcast(224, l);
                    }
                    break;
                case 227: // use a lock item (96): takes one
                    {
                        int itemId = body.Length >= 4 ? BitConverter.ToInt32(body, 0) : 96;
                        long have;
                        a.Items.TryGetValue(itemId, out have);
                        if (have <= 0)
                        {
                            s.SendGame(228, Ok(false, "道具不足"));
                        }
                        else
                        {
                            a.Items[itemId] = have - 1;
                            a.SkillUses++;
                            // a power lock (103/104) goes with the locks that follow (222 lockType)
                            seat.LockType = itemId == 103 || itemId == 104 ? itemId : 0;
                            s.SendGame(228, Ok(true, string.Empty));
                            s.SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Hall.Bag(a));
                        }
                    }
                    break;
                case 233: // bomb (item 95): catches the fish in the water, up to BombFish
                    if (UseItem(s, 95, 234))
                    {
                        Broadcast(235, null);
                        CatchGroup(s, BombFish);
                    }
                    break;
                case 230: // freeze (item 97): the fish stop for FreezeSeconds
                    if (UseItem(s, 97, 231))
                    {
                        long now = DateTime.Now.Ticks;
                        long add = FreezeSeconds * TimeSpan.TicksPerSecond - Math.Max(0, FrozenUntil - now);
                        foreach (LiveFish f in Fish.Values) f.EndTicks += add;
                        FrozenUntil = now + FreezeSeconds * TimeSpan.TicksPerSecond;
                        CMDSLockScreen lockScreen = new CMDSLockScreen();
                        lockScreen.isLock = true;
                        Broadcast(226, lockScreen);
                    }
                    break;
                default:
                    if (HandleSkill(s, sec, body)) break;
                    if (!HandleModes(s, sec, body)) Server.Log("   no answer for game " + Game.gameId + "/" + sec);
                    break;
            }
        }

        public const int BombFish = 10;
        public const int FreezeSeconds = 10;
        /// <summary>
        /// Ticks when a freeze ends (0: none): no fish are spawned till then.
        /// </summary>
        public long FrozenUntil;

        /// <summary>
        /// Takes one of the item for a skill and answers replySec (ResultResponse, then the bag);
        /// false when the user has none.
        /// </summary>
        private bool UseItem(Session s, int itemId, uint replySec)
        {
            long have;
            s.Account.Items.TryGetValue(itemId, out have);
            if (have <= 0)
            {
                s.SendGame(replySec, Ok(false, "道具不足"));
                return false;
            }
            s.Account.Items[itemId] = have - 1;
            s.Account.SkillUses++;
            s.SendGame(replySec, Ok(true, string.Empty));
            s.SendList(Message_First_CMD.CMD_GET_BAGITEM_REP, Hall.Bag(s.Account));
            return true;
        }

        /// <summary>
        /// s's skill catches up to max live fish (oldest first), paid at s's cannon multiple:
        /// 239 (type 1, the bomb's list) then one 219 for them all.
        /// </summary>
        private void CatchGroup(Session s, int max)
        {
            Account a = s.Account;
            int multiple = Multiple(s.Seat.BulletType);
            List<LiveFish> caught = Fish.Values.Take(Math.Min(max, CMDSCatchFishGroup.MaxFishes)).ToList();
            SkillCatchFishList list = new SkillCatchFishList();
            list.type = 1;
            list.fishId = -1;
            list.catchFishes = new int[SkillCatchFishList.MaxFishes];
            foreach (LiveFish f in caught)
            {
                list.catchFishes[list.count++] = f.Id;
                list.totalGold += (long)f.Value * multiple;
            }
            Broadcast(239, list);
            PayCatch(s, caught, caught.Select(f => (long)f.Value * multiple).ToList());
            Server.Log("   user " + a.Id + " skill caught " + caught.Count + " fish for " + list.totalGold);
        }

        // ------------------------------------------------------------ enter / leave

        private static void Enter(Session s, GameTableRequest req)
        {
            GameServer server = s.Server;
            GameConfigEntry g = s.Game;
            if (s.Room != null) s.Room.Leave(s, true);
            FishRoom room = null;
            int seatId = -1;
            if (req.tableId >= 1 && req.tableId <= TableCount(g))
            {
                room = Get(server, g, req.tableId);
                if (room.Password != null)
                {
                    ResultResponse locked = Ok(false, "该桌已加密");
                    s.SendGame(EnterReplySec(g), locked);
                    return;
                }
                seatId = room.FreeSeat(req.seatId);
                if (seatId < 0)
                {
                    ResultResponse full = Ok(false, "房间已满");
                    full.reasonCode = ResultFailedReason.ResultFailedReasonRoomIsFull;
                    s.SendGame(EnterReplySec(g), full);
                    return;
                }
            }
            else
            {
                // -1 / -2: quick start, the first table with a free seat.
                for (int t = 1; t <= TableCount(g) && seatId < 0; t++)
                {
                    room = Get(server, g, t);
                    seatId = room.Password == null ? room.FreeSeat(-1) : -1;
                }
                if (seatId < 0)
                {
                    ResultResponse full = Ok(false, "房间已满");
                    full.reasonCode = ResultFailedReason.ResultFailedReasonRoomIsFull;
                    s.SendGame(EnterReplySec(g), full);
                    return;
                }
            }
            room.Sit(s, seatId);
        }

        private int FreeSeat(int wanted)
        {
            if (wanted >= 0 && wanted < Seats && Players[wanted] == null) return wanted;
            for (int i = 0; i < Seats; i++) if (Players[i] == null) return i;
            return -1;
        }

        private void Sit(Session s, int seatId)
        {
            if (PlayerCount == 0) StartEvents();
            FishSeat seat = new FishSeat();
            seat.SeatId = seatId;
            seat.BulletType = UsableMaxIndex(s.Account);
            seat.CannonId = s.Account.CannonId;
            Players[seatId] = s;
            s.Room = this;
            s.Seat = seat;
            if (IsDaJiang)
            {
                seat.BulletsLeft = Server.Content.bigRace.bullets;
                seat.Jifen = 0;
            }
            if (IsRace)
            {
                seat.BulletsLeft = Server.Content.race.limitBulletCount;
                seat.Jifen = 0;
                if (RaceEndsAt == DateTime.MaxValue) RaceEndsAt = DateTime.Now.AddSeconds(Server.Content.race.totalTime);
            }
            if (IsPk2) Pk2Seat(seat);
            s.SendGame(EnterReplySec(Game), Ok(true, string.Empty));
            // The room's cannon table, then everyone at the table, then their cannons, then the fish.
            EnterGameConfig cfg = new EnterGameConfig();
            cfg.cannons = new int[EnterGameConfig.MaxCannons];
            int[] m = Server.Content.cannonMultiples;
            for (int i = 0; i < cfg.cannons.Length; i++) cfg.cannons[i] = m[Math.Min(i, m.Length - 1)];
            cfg.baseGold = Game.baseGold;
            cfg.wavePastTime = WavePastTime();
            s.SendGame(202, cfg);
            List<UserGameInfo> all = new List<UserGameInfo>();
            foreach (Session p in Players) if (p != null) all.Add(Info(p));
            s.SendGameList(200, all);
            foreach (Session p in Players)
            {
                if (p == null) continue;
                if (p != s) p.SendGame(201, Info(s));
                CMDSChangeCannonBullet b = BulletTypeMsg(p);
                s.SendGame(213, b);
                if (p != s) p.SendGame(213, BulletTypeMsg(s));
                CMDSChangeCannon c = new CMDSChangeCannon();
                c.userId = p.Account.Id;
                c.cannonId = p.Seat.CannonId;
                s.SendGame(210, c);
            }
            SendSkins(s);
            Caijin.Enter(s);
            long now = DateTime.Now.Ticks;
            // A table that was empty starts with a first shoal, so there is something to shoot at once.
            if (Fish.Count == 0)
            {
                for (int i = 0; i < Math.Min(6, Server.Content.fishMaxAlive); i++) Spawn(now);
            }
            foreach (LiveFish f in Fish.Values) s.SendGame(207, FishMsg(f));
            Server.Log("   user " + s.Account.Id + " sits at " + Game.gameId + "/" + TableId + " seat " + seatId);
        }

        /// <summary>
        /// Takes s off its seat; everyone (s too when tellSelf) gets REPORT_USER_LEAVE_TABLE (10).
        /// </summary>
        public void Leave(Session s, bool tellSelf)
        {
            if (s.Seat == null || Players[s.Seat.SeatId] != s) { s.Room = null; s.Seat = null; return; }
            UserMessage msg = new UserMessage();
            msg.userId = s.Account != null ? s.Account.Id : 0;
            if (IsDaJiang) FinishRace(s, s.Seat);
            if (IsRace || IsPk2) RaceLeave(s);
            // the room's purse (crystals) stood in the hall's gold (Proc_EXCHANGE_LONGjING_RESPONSE)
            if (IsPetRoom) s.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(s.Account));
            if (tellSelf) s.SendGame(LeftReportSec, msg);
            Players[s.Seat.SeatId] = null;
            s.Room = null;
            s.Seat = null;
            Broadcast(LeftReportSec, msg);
            if (PlayerCount == 0)
            {
                Fish.Clear();
                if (IsRace || IsPk2) ResetRaceIfEmpty();
                // An empty password table opens again.
                if (Password != null)
                {
                    Password = null;
                    TellLockState(0);
                }
            }
        }

        /// <summary>
        /// Tells everyone in this game (in the hall's table list or at a table) that this table
        /// was locked (1) or opened (0).
        /// </summary>
        public void TellLockState(int state)
        {
            TableLockState st = new TableLockState { tableId = TableId, state = state };
            foreach (Session p in Server.Sessions)
            {
                if (p.Account != null && p.Game != null && p.Game.gameId == Game.gameId) p.SendGame(14, st);
            }
        }

        // ------------------------------------------------------------ shots and catches

        private void Fire(Session s, CMDCFire fire)
        {
            Account a = s.Account;
            FishSeat seat = s.Seat;
            int multiple = Multiple(seat.BulletType) * LockFactor(seat);
            if (UsesRaceBullets)
            {
                if (seat.BulletsLeft <= 0 || raceOver)
                {
                    s.SendGame(215, Ok(false, "子弹已用完"));
                    return;
                }
                seat.BulletsLeft--;
                // The race ends a moment after the last bullet, so bullets in flight still count.
                if (seat.BulletsLeft == 0) seat.RaceOverAt = DateTime.Now.AddSeconds(3);
            }
            else if (Purse(a) < multiple)
            {
                s.SendGame(215, Ok(false, "金币不足"));
                return;
            }
            else
            {
                AddPurse(a, -multiple);
                Pushes.AddExp(s, multiple);
            }
            a.AddProgress(2, 1);
            seat.Bullets[fire.bulletId] = multiple;
            seat.BulletOrder.Enqueue(fire.bulletId);
            while (seat.BulletOrder.Count > MaxLiveBullets)
            {
                seat.Bullets.Remove(seat.BulletOrder.Dequeue());
            }
            CMDSSendBullet b = new CMDSSendBullet();
            b.userId = a.Id;
            b.id = fire.bulletId;
            b.bulletType = seat.BulletType;
            b.rotation = fire.rotation;
            b.time = fire.time;
            b.userScore = Purse(a);
            b.userJifen = UsesRaceBullets ? seat.Jifen : a.Score;
            b.leaveBulletCount = UsesRaceBullets ? seat.BulletsLeft : 0;
            Broadcast(216, b);
        }

        private void Hit(Session s, CMDCFishCollision hit)
        {
            FishSeat seat = s.Seat;
            if (UsesRaceBullets && raceOver) return;
            int multiple;
            if (!seat.Bullets.TryGetValue(hit.bulletId, out multiple))
            {
                Server.Log("   hit with unknown bullet " + hit.bulletId);
                return;
            }
            seat.Bullets.Remove(hit.bulletId);
            LiveFish f;
            if (!Fish.TryGetValue(hit.fishId, out f)) return;
            if (MinionHit(s, f, multiple)) return;
            double chance = Server.CatchScale / Math.Max(1, f.Value);
            if (Server.Rng.NextDouble() >= chance) return;
            Catch(s, f, multiple);
        }

        /// <summary>
        /// s catches f with a bullet of the given multiple: pays value x multiple, tells the table.
        /// </summary>
        public void Catch(Session s, LiveFish f, int multiple)
        {
            int chainType;
            List<LiveFish> caught = new List<LiveFish> { f };
            caught.AddRange(ChainOf(f, out chainType));
            List<long> gold = caught.Select(x => (long)x.Value * multiple).ToList();
            if (chainType != 0)
            {
                SkillCatchFishList list = new SkillCatchFishList();
                list.type = chainType;
                list.fishId = f.Id;
                list.totalGold = gold.Sum();
                list.catchFishes = new int[SkillCatchFishList.MaxFishes];
                for (int i = 0; i < list.catchFishes.Length; i++) list.catchFishes[i] = i + 1 < caught.Count ? caught[i + 1].Id : -1;
                list.count = caught.Count - 1;
                Broadcast(239, list);
            }
            PayCatch(s, caught, gold);
            Server.Log("   user " + s.Account.Id + " caught fish " + f.Id + " (type " + f.Type + ") for " + gold.Sum());
        }

        /// <summary>
        /// Records the DaJiang result of this seat on the account (once per race) and pays the rank reward.
        /// </summary>
        private void FinishRace(Session p, FishSeat seat)
        {
            if (seat.BulletsLeft < 0) return;
            Account a = p.Account;
            int vipRate = a.VipLevel * 2;
            int cannonRate = Math.Min(50, Multiple(seat.BulletType) / 20);
            int final = (int)Math.Min(int.MaxValue, seat.Jifen * (100 + vipRate + cannonRate) / 100);
            BigRaceResult r = new BigRaceResult { BaseScore = (int)Math.Min(int.MaxValue, seat.Jifen), CannonRate = cannonRate, VipRate = vipRate, FinalScore = final };
            a.BigRaceBest = Math.Max(a.BigRaceBest, final);
            r.Rank = 1 + Server.Accounts.Values.Count(x => x != a && x.BigRaceBest > a.BigRaceBest);
            RaceRewardEntry rw = Server.Content.bigRace.rewards.FirstOrDefault(x => r.Rank >= x.rankBegin && r.Rank <= x.rankEnd);
            r.RewardItem = rw != null ? rw.itemId : 1;
            // the finish panel's rule: rank 100 or better and a best of at least 2500
            r.RewardNum = rw != null && r.Rank <= 100 && a.BigRaceBest >= 2500 ? rw.itemNum : 0;
            if (r.RewardNum > 0) a.AddItem(r.RewardItem, r.RewardNum);
            a.LastBigRace = r;
            seat.BulletsLeft = -1;
            // the reward is in the purse the hall shows (a player leaving early asks for no finish info)
            if (r.RewardNum > 0) p.Send(Message_First_CMD.CMD_GET_SELF_INFO_REP, Hall.SelfInfo(a));
        }

        // ------------------------------------------------------------ fish

        /// <summary>
        /// Timer: drops fish past the end of their path, spawns one while below the cap.
        /// </summary>
        public void Tick()
        {
            if (PlayerCount == 0) return;
            if (IsRace) RaceTick();
            if (IsPk2) Pk2Tick();
            EventsTick();
            EnergyTick();
            if (IsDaJiang)
            {
                foreach (Session p in Players)
                {
                    if (p != null && p.Seat.RaceOverAt <= DateTime.Now)
                    {
                        p.Seat.RaceOverAt = DateTime.MaxValue;
                        FinishRace(p, p.Seat);
                        p.SendGame(243);
                    }
                }
            }
            long now = DateTime.Now.Ticks;
            if (FrozenUntil != 0)
            {
                if (now < FrozenUntil) return;
                FrozenUntil = 0;
                CMDSLockScreen unlock = new CMDSLockScreen();
                unlock.isLock = false;
                Broadcast(226, unlock);
            }
            List<int> gone = new List<int>();
            foreach (LiveFish f in Fish.Values) if (f.EndTicks < now) gone.Add(f.Id);
            foreach (int id in gone) Fish.Remove(id);
            if (Fish.Count >= Server.Content.fishMaxAlive) return;
            LiveFish nf = Spawn(now);
            if (nf != null) Broadcast(207, FishMsg(nf));
        }

        public LiveFish Spawn(long now)
        {
            List<FishConfig> list = Server.Content.fish;
            int total = 0;
            foreach (FishConfig c in list) total += Math.Max(0, c.weight);
            if (total <= 0) return null;
            int pick = Server.Rng.Next(total);
            FishConfig cfg = list[0];
            foreach (FishConfig c in list)
            {
                if (pick < c.weight) { cfg = c; break; }
                pick -= Math.Max(0, c.weight);
            }
            return SpawnAs(cfg, cfg.type, now);
        }

        /// <summary>
        /// A fish of cfg's value and paths, of the given type (a summoned form differs from cfg's).
        /// </summary>
        public LiveFish SpawnAs(FishConfig cfg, int type, long now)
        {
            LiveFish f = new LiveFish();
            f.Id = nextFishId++;
            f.Type = type;
            f.Value = cfg.value;
            f.PathId = Server.Rng.Next(cfg.pathFrom, cfg.pathTo + 1);
            f.StartTicks = now;
            int points = FishPath.getPath(f.PathId).Count;
            f.EndTicks = now + (long)(points * FishPath.PointInterval * TimeSpan.TicksPerSecond);
            Fish[f.Id] = f;
            return f;
        }

        public static CMDSSendFish FishMsg(LiveFish f)
        {
            CMDSSendFish m = new CMDSSendFish();
            m.id = f.Id;
            m.type = f.Type;
            m.time = f.StartTicks;
            m.pathId = f.PathId;
            m.pathDelay = 0;
            m.item = 0;
            m.pathType = 0;
            return m;
        }

        private int BiggestFish()
        {
            int best = -1, value = -1;
            foreach (LiveFish f in Fish.Values) if (f.Value > value) { value = f.Value; best = f.Id; }
            return best;
        }

        // ------------------------------------------------------------ cannon multiples

        private int Multiple(int index)
        {
            int[] m = Server.Content.cannonMultiples;
            return m[Math.Max(0, Math.Min(index, m.Length - 1))];
        }

        private int MinIndex()
        {
            int[] m = Server.Content.cannonMultiples;
            for (int i = 0; i < m.Length; i++) if (m[i] >= Game.needMinCannonMultiple) return i;
            return 0;
        }

        private int MaxIndex()
        {
            int[] m = Server.Content.cannonMultiples;
            int max = Game.needMaxCannonMultiple > 0 ? Game.needMaxCannonMultiple : int.MaxValue;
            int best = MinIndex();
            for (int i = 0; i < m.Length; i++) if (m[i] <= max) best = Math.Max(best, i);
            return best;
        }

        private int UsableMaxIndex(Account a)
        {
            int[] m = Server.Content.cannonMultiples;
            int best = MinIndex();
            for (int i = best; i <= MaxIndex(); i++) if (m[i] <= a.MaxMultiple) best = i;
            return best;
        }

        private void SetBulletType(Session s, int index)
        {
            s.Seat.BulletType = Math.Max(MinIndex(), Math.Min(index, MaxIndex()));
            s.SendGame(212, Ok(true, string.Empty));
            Broadcast(213, BulletTypeMsg(s));
        }

        private CMDSChangeCannonBullet BulletTypeMsg(Session p)
        {
            CMDSChangeCannonBullet b = new CMDSChangeCannonBullet();
            b.userId = p.Account.Id;
            b.bulletType = p.Seat.BulletType;
            b.isLock = Multiple(p.Seat.BulletType) > p.Account.MaxMultiple;
            return b;
        }

        // ------------------------------------------------------------ helpers

        private UserGameInfo Info(Session p)
        {
            Account a = p.Account;
            UserGameInfo u = new UserGameInfo();
            u.userId = a.Id;
            u.nick = a.Nick;
            u.title = Server.Content.titles.Where(t => t.titleId == a.TitleId).Select(t => t.titleName).FirstOrDefault() ?? string.Empty;
            u.titleId = a.TitleId;
            u.headImg = (uint)a.Avatar;
            u.gold = Purse(a);
            u.Diamond = a.Diamond;
            u.score = a.Score;
            u.seatId = p.Seat.SeatId;
            u.vipLevel = a.VipLevel;
            return u;
        }

        public void Broadcast(uint sec, object body)
        {
            foreach (Session p in Players) if (p != null) p.SendGame(sec, body);
        }

        public static ResultResponse Ok(bool ok, string reason)
        {
            ResultResponse r = new ResultResponse();
            r.isSuccessed = ok;
            r.reason = reason;
            r.reasonCode = 0;
            return r;
        }
    }
}
