// Game server stand-in: stands in for the game's real server (gateway, lobby, game rooms and web
// service). One TCP port speaks the game protocol (Demo.Lib.PackageHead framing, the message structs
// and Message_First_CMD codes of src/); one HTTP port is the client's HTTP proxy and answers the
// gateway config and the web-service pages. Listens on 127.0.0.1 only. State is in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServerStandIn
{
    public class GameServer
    {
        private readonly int wantTcpPort;
        private readonly int wantHttpPort;
        private TcpListener tcpListener;
        private HttpFront http;
        private Thread acceptThread;
        private volatile bool running;
        private Timer tick;

        /// <summary>
        /// One lock for all state below: every request is answered while holding it.
        /// </summary>
        public readonly object Sync = new object();

        public Content Content { get; private set; }
        public int TcpPort { get; private set; }
        public int HttpPort { get; private set; }
        /// <summary>
        /// The web-service root handed out by the gateway (this server's HTTP port).
        /// </summary>
        public string WebServiceRoot { get { return http.WebServiceRoot; } }

        /// <summary>
        /// Accounts by id.
        /// </summary>
        public readonly Dictionary<uint, Account> Accounts = new Dictionary<uint, Account>();
        /// <summary>
        /// Live connections.
        /// </summary>
        public readonly List<Session> Sessions = new List<Session>();
        /// <summary>
        /// Links dropped in a fishing room by user id: the seat waits for a reconnect as long as the
        /// client's offline tips try (20 s), then is left.
        /// </summary>
        public readonly Dictionary<uint, Session> Held = new Dictionary<uint, Session>();
        /// <summary>
        /// Fishing tables by (gameId, tableId).
        /// </summary>
        public readonly Dictionary<long, FishRoom> FishRooms = new Dictionary<long, FishRoom>();
        /// <summary>
        /// Mini-game tables by game id.
        /// </summary>
        public readonly Dictionary<int, MiniGames.Table> MiniTables = new Dictionary<int, MiniGames.Table>();
        /// <summary>
        /// Race sign-ups by game id (user ids who paid the fee and wait to race).
        /// </summary>
        public readonly Dictionary<int, HashSet<uint>> RaceSignups = new Dictionary<int, HashSet<uint>>();
        /// <summary>
        /// Captcha text by verifyKey, SMS codes by phone number (nothing is sent: they are printed).
        /// </summary>
        public readonly Dictionary<string, string> Captchas = new Dictionary<string, string>();
        public readonly Dictionary<string, string> PhoneCodes = new Dictionary<string, string>();
        /// <summary>
        /// Every HTTP request line seen, and every game package received ("first/second").
        /// </summary>
        public readonly List<string> HttpLog = new List<string>();
        public readonly List<string> PacketLog = new List<string>();

        public Random Rng = new Random(12345);
        /// <summary>
        /// Multiplies each fish's catch chance (1/value).
        /// </summary>
        public double CatchScale;
        /// <summary>
        /// Printed to the console when true.
        /// </summary>
        public bool Verbose = true;

        private uint nextUserId = 10001;
        private int nextMailId = 1;

        public GameServer(int tcpPort = 0, int httpPort = 0, string dataFile = null)
        {
            wantTcpPort = tcpPort;
            wantHttpPort = httpPort;
            if (dataFile == null)
            {
                dataFile = Path.Combine(AppContext.BaseDirectory, "content.json");
            }
            Content = Content.Load(dataFile);
            CatchScale = Content.catchScale;
        }

        public void Start()
        {
            tcpListener = new TcpListener(IPAddress.Loopback, wantTcpPort);
            tcpListener.Start();
            TcpPort = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            http = new HttpFront(this, wantHttpPort);
            http.Start();
            HttpPort = http.Port;
            running = true;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer accept" };
            acceptThread.Start();
            tick = new Timer(OnTick, null, Content.fishIntervalMs, Content.fishIntervalMs);
        }

        public void Stop()
        {
            running = false;
            if (tick != null) tick.Dispose();
            try { tcpListener.Stop(); } catch (Exception) { }
            if (http != null) http.Stop();
            List<Session> all;
            lock (Sync) { all = new List<Session>(Sessions); }
            foreach (Session s in all) s.Close();
        }

        /// <summary>
        /// Reads the state under its lock (e.g. server.WithState(s => s.FindAccount("name").Gold)).
        /// </summary>
        public T WithState<T>(Func<GameServer, T> read)
        {
            lock (Sync) { return read(this); }
        }

        public void Log(string text)
        {
            if (Verbose) Console.WriteLine("[server] " + text);
        }

        private void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = tcpListener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    break;
                }
                Session s = new Session(this, client);
                lock (Sync) { Sessions.Add(s); }
                s.Start();
            }
        }

        private void OnTick(object state)
        {
            lock (Sync)
            {
                foreach (FishRoom room in new List<FishRoom>(FishRooms.Values))
                {
                    try { room.Tick(); } catch (Exception e) { Log("room tick: " + e); }
                }
                try { MiniGames.Tick(this); } catch (Exception e) { Log("mini-game tick: " + e); }
                foreach (Session s in new List<Session>(Held.Values))
                {
                    if (s.DroppedAt.AddSeconds(20) > DateTime.Now) continue;
                    Held.Remove(s.Account.Id);
                    s.LeaveGame();
                }
            }
        }

        // ------------------------------------------------------------ accounts

        public Account FindAccount(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            foreach (Account a in Accounts.Values)
            {
                if (a.Name == name) return a;
            }
            foreach (Account a in Accounts.Values)
            {
                if (a.Nick == name) return a;
            }
            return null;
        }

        public Account FindAccount(uint id)
        {
            Account a;
            return Accounts.TryGetValue(id, out a) ? a : null;
        }

        /// <summary>
        /// A new account with the starting purse, items and welcome mail of the content file.
        /// </summary>
        public Account CreateAccount(string name, string password, string nick)
        {
            Account a = new Account();
            a.Id = nextUserId++;
            a.Name = name;
            a.Password = password;
            a.Nick = string.IsNullOrEmpty(nick) ? name : nick;
            NewUserConfig nu = Content.newUser;
            a.Gold = nu.gold;
            a.Diamond = nu.diamond;
            a.Pearl = nu.pearl;
            a.VipLevel = nu.vipLevel;
            a.Avatar = nu.avatar;
            a.MaxMultiple = nu.maxMultiple;
            a.CreateTicks = DateTime.Now.Ticks;
            if (nu.items != null)
            {
                foreach (var kv in nu.items) a.Items[int.Parse(kv.Key)] = kv.Value;
            }
            if (nu.skins != null) a.Skins.UnionWith(nu.skins);
            if (Content.welcomeMails != null)
            {
                foreach (MailConfig m in Content.welcomeMails) AddMail(a, m.type, m.title, m.contentText, m.itemList);
            }
            Accounts[a.Id] = a;
            return a;
        }

        public Mail AddMail(Account a, int type, string title, string text, string items)
        {
            Mail m = new Mail();
            m.Id = nextMailId++;
            m.Type = type;
            m.Title = title;
            m.Text = text;
            m.Items = items ?? string.Empty;
            m.CreateTicks = DateTime.Now.Ticks;
            a.Mails.Add(m);
            return m;
        }

        public Session SessionOf(uint userId)
        {
            foreach (Session s in Sessions)
            {
                if (s.Account != null && s.Account.Id == userId && !s.Closed) return s;
            }
            return null;
        }

        public GameConfigEntry GameById(int gameId)
        {
            foreach (GameConfigEntry g in Content.games) if (g.gameId == gameId) return g;
            return null;
        }

        public GameConfigEntry GameByType(int gameType)
        {
            foreach (GameConfigEntry g in Content.games) if (g.gameType == gameType) return g;
            return null;
        }

        /// <summary>
        /// Players now in each game type (sessions that selected it).
        /// </summary>
        public int OnlineCount(int gameType)
        {
            int n = 0;
            foreach (Session s in Sessions)
            {
                if (s.Account != null && s.Game != null && s.Game.gameType == gameType) n++;
            }
            return n;
        }

        internal void Removed(Session s)
        {
            lock (Sync) { Sessions.Remove(s); }
        }

        // ------------------------------------------------------------ console program

        /// <summary>
        /// dotnet run --project stubs/GameServer [-- --tcp PORT --http PORT --data FILE]
        /// Env: GAMESERVER_TCP_PORT, GAMESERVER_HTTP_PORT, GAMESERVER_DATA. 0 = a free port.
        /// </summary>
        public static int Main(string[] args)
        {
            int tcp = EnvInt("GAMESERVER_TCP_PORT", 9100);
            int httpPort = EnvInt("GAMESERVER_HTTP_PORT", 9180);
            string data = Environment.GetEnvironmentVariable("GAMESERVER_DATA");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--tcp") tcp = int.Parse(args[++i]);
                else if (args[i] == "--http") httpPort = int.Parse(args[++i]);
                else if (args[i] == "--data") data = args[++i];
            }
            GameServer server = new GameServer(tcp, httpPort, string.IsNullOrEmpty(data) ? null : data);
            server.Start();
            Console.WriteLine("game server stand-in: tcp 127.0.0.1:" + server.TcpPort + "  http(proxy) 127.0.0.1:" + server.HttpPort);
            Console.WriteLine("start the client with HTTP_PROXY=http://127.0.0.1:" + server.HttpPort + "   (Ctrl-C or end of input stops)");
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            // kill (SIGTERM) stops it the same way.
            System.Runtime.InteropServices.PosixSignalRegistration term = System.Runtime.InteropServices.PosixSignalRegistration.Create(
                System.Runtime.InteropServices.PosixSignal.SIGTERM, ctx => { ctx.Cancel = true; done.Set(); });
            Thread input = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                    {
                        if (line.Trim() == "quit") break;
                        if (line.Trim() == "state") server.PrintState();
                        else if (line.Trim().Length > 0) Console.WriteLine(server.Operator(line.Trim()));
                    }
                    if (line != null || !Console.IsInputRedirected) done.Set();
                }
                catch (Exception) { }
            }) { IsBackground = true };
            input.Start();
            done.WaitOne();
            server.Stop();
            term.Dispose();
            return 0;
        }

        private static int EnvInt(string name, int def)
        {
            string v = Environment.GetEnvironmentVariable(name);
            int n;
            return int.TryParse(v, out n) ? n : def;
        }

        /// <summary>
        /// A line typed on the console (Pushes.Operator).
        /// </summary>
        public string Operator(string line)
        {
            lock (Sync) { return Pushes.Operator(this, line); }
        }

        public void PrintState()
        {
            lock (Sync)
            {
                foreach (Account a in Accounts.Values)
                {
                    Console.WriteLine("user " + a.Id + " " + a.Name + " nick=" + a.Nick + " gold=" + a.Gold + " diamond=" + a.Diamond + " online=" + (SessionOf(a.Id) != null));
                }
                foreach (FishRoom r in FishRooms.Values)
                {
                    Console.WriteLine("room " + r.Game.gameId + "/" + r.TableId + " players=" + r.PlayerCount + " fish=" + r.Fish.Count);
                }
            }
        }
    }
}
