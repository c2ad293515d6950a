using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GameServerStandIn;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // One game server stand-in on free loopback ports for the whole run; the client reaches it as
    // its HTTP proxy (gateway config) and then over TCP, as the start program does.
    public sealed class ServerFixture : IDisposable
    {
        public readonly GameServer Server;

        public ServerFixture()
        {
            Server = new GameServer(0, 0);
            Server.Verbose = false;
            Server.Start();
            Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + Server.HttpPort);
            string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    // The program as the start joins it: scene table, first scene, frame loop, console.
    public sealed class Client : IDisposable
    {
        public readonly HostConsole Console = new HostConsole();
        public readonly GameServer Server;

        public Client(ServerFixture fixture, string scene = null)
        {
            Server = fixture.Server;
            GiveUpHeldSeats();
            Engine.Reset();
            // the statics a new process starts with, as the program's logout (Window_Exit.OnFinish) resets them
            Demo.Lib.GlobalSocket.isNormalPlaying = false;
            Demo.Lib.GlobalSocket.GetInstance(false).close();
            Demo.Lib.BaseRecvData.Clear();
            Demo.Lib.Manager.Clear();
            typeof(Demo.Lib.Define).Assembly.GetType("Demo.Common.Model.DragonBall_Old").GetMethod("clearBall").Invoke(null, null);
            Demo.Common.Model.Game.GetOne().SetGameId(0);
            Demo.Common.Model.Game.GetOne().SetGameType(Demo.Common.Model.GameType.NULL);
            Demo.Common.View.HallController.needShowPanel = Demo.Common.View.ShowPanel.ShowPanel_None;
            Demo.Lib.GlobalTaskQueue.RemoveAllTask();
            FreshStart();
            Engine.SimulatedDeltaTime = 1f / 30f;
            Console.Output = TextWriter.Null;
            SceneTable.Register();
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene ?? SceneTable.FirstScene);
        }

        // More statics a new process starts with (hall-jobs; one test process runs many clients):
        // the login replies would open the hall at once (LoginSuccess.LoginAtLastTime) and the
        // day's pop-ups run once a process (DragonBall_Old.pushNum/isPushing), held packages stay
        // held (Manager.SetCanAddMessage), the old scene name and heartbeat time would count
        // (Demo.Lib.SceneManager.CurrentScene: NetworkException.OnNetworkClose, Main.IsBuyuGaming;
        // HeartBeatPackage.lastHeartBeatTime), a kick's "log in again" would fire on its own
        // (Window_Guest.autoLogin) and a quit would go through without asking (Main.isForce).
        static void FreshStart()
        {
            Type balls = typeof(Demo.Common.Model.UserInfo).Assembly.GetType("Demo.Common.Model.DragonBall_Old");
            balls.GetField("pushNum").SetValue(null, 0);
            balls.GetField("isPushing").SetValue(null, false);
            Demo.Common.Controller.LoginSuccess.LoginAtLastTime = false;
            Demo.Lib.GlobalTaskQueue.TriggerTaskList.Clear();
            Demo.Lib.Manager.SetCanAddMessage(true);
            typeof(Demo.Lib.SceneManager).GetField("CurrentScene", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, "main");
            Demo.Common.Controller.HeartBeatPackage.lastHeartBeatTime = 0;
            OfflineTips.needReconnect = true;
            Demo.Common.Model.UserInfo.isChongLian = false;
            Demo.Common.View.Window_Guest.autoLogin = false;
            typeof(Demo.Main).GetField("isForce", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            // a test may end in a fishing room: its fish go as leaving the room empties the pool and the
            // fish lists (Director.CollectAll, FishBase.ClearAll); left there, they would be found for a new
            // fish of their id (FishBase.Create keeps the listed one) and by a tap (FishBase.GetFishByPos)
            Demo.Buyu.View.FishBase.fishPool.Clear();
            Demo.Buyu.View.FishBase.fishMap.Clear();
            Demo.Buyu.View.FishBase.ClearFishMapList();
        }

        // One console line (click, type, tree ...); returns what it printed.
        public string Do(string line)
        {
            string r = Console.Execute(line);
            Step(2);
            return r;
        }

        public void Step(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        // Runs frames (giving the server time to answer) until cond holds; false after seconds of game time.
        public bool Until(Func<bool> cond, float seconds = 20f)
        {
            int frames = (int)(seconds * 30);
            for (int i = 0; i < frames; i++)
            {
                if (cond()) return true;
                Frame();
            }
            return cond();
        }

        readonly System.Diagnostics.Stopwatch wall = System.Diagnostics.Stopwatch.StartNew();

        // One frame. The client's timed tasks (GlobalTaskQueue.AddTask) fall due on the wall clock, which
        // in the engine runs with the game's; here a frame passes more game time than wall time, so the
        // pending tasks are brought nearer by the difference (in their order), as the game's clock has run.
        // The loading scene's splash asks no server (the gateway is asked in "main"): its frames take no
        // real time.
        void Frame()
        {
            long real = wall.Elapsed.Ticks;
            wall.Restart();
            Engine.Step();
            long ahead = (long)(Engine.SimulatedDeltaTime * TimeSpan.TicksPerSecond) - real;
            if (ahead > 0) BringTasksNearer(ahead);
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != SceneTable.FirstScene) Thread.Sleep(1);
        }

        static void BringTasksNearer(long ticks)
        {
            var queue = Demo.Lib.GlobalTaskQueue.TaskQueue;
            var ids = Demo.Lib.GlobalTaskQueue.TaskIdList;
            var tips = Demo.Lib.GlobalTaskQueue.TaskTipsMap;
            lock (queue)
            {
                if (ids.Count == 0) return;
                var pending = new List<KeyValuePair<long, Demo.Lib.GlobalTaskQueue.DelegateTask>>(queue);
                pending.Sort((x, y) => x.Key.CompareTo(y.Key));
                queue.Clear();
                foreach (var t in pending)
                {
                    queue[t.Key - ticks] = t.Value;
                    string tip;
                    if (tips.TryGetValue(t.Key, out tip)) { tips.Remove(t.Key); tips[t.Key - ticks] = tip; }
                }
                for (int i = 0; i < ids.Count; i++) ids[i] -= ticks;
            }
        }

        public GameObject Find(string path)
        {
            string err;
            return HostConsole.Resolve(path, out err);
        }

        public bool Active(string path)
        {
            GameObject go = Find(path);
            return go != null && go.activeInHierarchy;
        }

        public void Dispose()
        {
            Demo.Lib.GlobalSocket.GetInstance(false).close();
            Engine.Reset();
            // the server notices the closed link (Session.Close holds a fishing seat for a reconnect)
            var closing = System.Diagnostics.Stopwatch.StartNew();
            while (closing.ElapsedMilliseconds < 50)
            {
                lock (Server.Sync) if (Server.Sessions.Count == 0) break;
                Thread.Sleep(1);
            }
            GiveUpHeldSeats();
        }

        // The server keeps a dropped link's fishing seat for a reconnect (GameServer.Held); the
        // programs and bots of finished tests are gone for good.
        void GiveUpHeldSeats()
        {
            lock (Server.Sync)
            {
                foreach (Session s in new System.Collections.Generic.List<Session>(Server.Held.Values)) s.LeaveGame();
                Server.Held.Clear();
            }
        }
    }
}
