// Game server stand-in: one client connection on the game port (read loop, sends, dispatch).
using System;
using System.Net.Sockets;
using System.Threading;
using Demo.Common.Network;

namespace GameServerStandIn
{
    public class Session
    {
        private readonly GameServer server;
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private Thread thread;

        public Account Account;
        /// <summary>
        /// The game this connection selected (USER_SELECTGAMETYPE / USER_SELECTGAMEID), or null in the hall.
        /// </summary>
        public GameConfigEntry Game;
        public FishRoom Room;
        public FishSeat Seat;
        public MiniGames.Round MiniRound;
        public bool Closed { get; private set; }
        public DateTime DroppedAt;

        public Session(GameServer server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public GameServer Server { get { return server; } }

        public void Start()
        {
            thread = new Thread(ReadLoop) { IsBackground = true, Name = "GameServer session" };
            thread.Start();
        }

        private void ReadLoop()
        {
            PacketReader reader = new PacketReader();
            byte[] buf = new byte[65536];
            try
            {
                while (!Closed)
                {
                    int n = stream.Read(buf, 0, buf.Length);
                    if (n <= 0) break;
                    reader.Append(buf, n);
                    Packet p;
                    while ((p = reader.Pop()) != null)
                    {
                        lock (server.Sync)
                        {
                            server.PacketLog.Add(p.First + "/" + p.Second);
                            if (server.PacketLog.Count > 20000) server.PacketLog.RemoveRange(0, 10000);
                            try
                            {
                                Dispatch(p);
                                Features.AfterPacket(this);
                            }
                            catch (Exception e)
                            {
                                server.Log("error on " + Name(p) + ": " + e);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            Close();
        }

        private void Dispatch(Packet p)
        {
            if (p.First >= 1000)
            {
                if (p.First != (uint)Message_First_CMD.CMD_STR) server.Log("<- " + Name(p) + " (" + p.Body.Length + " B)" + (Account != null ? " from " + Account.Id : ""));
                Hall.Handle(this, (Message_First_CMD)p.First, p.Body);
                return;
            }
            server.Log("<- game " + p.First + "/" + p.Second + " (" + p.Body.Length + " B)" + (Account != null ? " from " + Account.Id : ""));
            if (Account == null) return;
            GameConfigEntry g = server.GameById((int)p.First);
            if (g == null || Game == null || Game.gameId != g.gameId)
            {
                server.Log("   game " + p.First + " not selected by this user; dropped");
                return;
            }
            if (g.gameType < 10000)
            {
                FishRoom.Handle(this, p.Second, p.Body);
            }
            else
            {
                MiniGames.Handle(this, p.Second, p.Body);
            }
        }

        private static string Name(Packet p)
        {
            return p.First >= 1000 ? ((Message_First_CMD)p.First).ToString() : p.First + "/" + p.Second;
        }

        // ------------------------------------------------------------ sending

        public void SendRaw(uint first, uint second, byte[] body)
        {
            if (Closed) return;
            byte[] bytes = Wire.Pack(first, second, body);
            try
            {
                lock (sendLock)
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// Lobby package [cmd, 0]; body is a struct, a primitive, a byte[] or a string (UTF-16).
        /// </summary>
        public void Send(Message_First_CMD cmd, object body = null)
        {
            if (cmd != Message_First_CMD.CMD_STR) server.Log("-> " + cmd + (Account != null ? " to " + Account.Id : ""));
            SendRaw((uint)cmd, 0, Wire.ToBytes(body));
        }

        public void SendList<T>(Message_First_CMD cmd, System.Collections.Generic.IEnumerable<T> items)
        {
            server.Log("-> " + cmd + " (list)" + (Account != null ? " to " + Account.Id : ""));
            SendRaw((uint)cmd, 0, Wire.ListToBytes(items));
        }

        /// <summary>
        /// Game package [gameId of the selected game, second].
        /// </summary>
        public void SendGame(uint second, object body = null)
        {
            if (Game == null) return;
            if (second != 207 && second != 216 && second != 204) server.Log("-> game " + Game.gameId + "/" + second + (Account != null ? " to " + Account.Id : ""));
            SendRaw((uint)Game.gameId, second, Wire.ToBytes(body));
        }

        public void SendGameList<T>(uint second, System.Collections.Generic.IEnumerable<T> items)
        {
            if (Game == null) return;
            server.Log("-> game " + Game.gameId + "/" + second + " (list)" + (Account != null ? " to " + Account.Id : ""));
            SendRaw((uint)Game.gameId, second, Wire.ListToBytes(items));
        }

        public void Close()
        {
            if (Closed) return;
            Closed = true;
            try { client.Close(); } catch (Exception) { }
            lock (server.Sync)
            {
                try
                {
                    if (Room != null && Account != null)
                    {
                        DroppedAt = DateTime.Now;
                        server.Held[Account.Id] = this;
                    }
                    else LeaveGame();
                    if (Account != null) Features.TellFriends(this);
                }
                catch (Exception e)
                {
                    server.Log("close: " + e);
                }
            }
            server.Removed(this);
            server.Log("connection closed" + (Account != null ? " (user " + Account.Id + ")" : ""));
        }

        /// <summary>
        /// A reconnect: this link takes the older link's game, room and seat.
        /// </summary>
        public void TakeSeat(Session old)
        {
            server.Held.Remove(Account.Id);
            if (old.Room == null)
            {
                old.LeaveGame();
                return;
            }
            Game = old.Game;
            Room = old.Room;
            Seat = old.Seat;
            Room.Players[Seat.SeatId] = this;
            old.Room = null;
            old.Seat = null;
            old.Game = null;
        }

        /// <summary>
        /// Leaves the room / mini-game round this connection is in (others are told).
        /// </summary>
        public void LeaveGame()
        {
            if (Room != null) Room.Leave(this, false);
            if (FishRoom.IsPk2Type(Game)) FishRoom.Pk2Stand(this);
            if (Game != null && Game.gameType >= 10000) MiniGames.TableOf(server, Game).Leave(this);
            MiniRound = null;
            Game = null;
        }
    }
}
