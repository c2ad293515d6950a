using System;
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
            Engine.Reset();
            Engine.SimulatedDeltaTime = 1f / 30f;
            Console.Output = TextWriter.Null;
            SceneTable.Register();
            UnityEngine.SceneManagement.SceneManager.LoadScene(scene ?? SceneTable.FirstScene);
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
            for (int i = 0; i < frames; i++)
            {
                Engine.Step();
                Thread.Sleep(1);
            }
        }

        // Runs frames (giving the server time to answer) until cond holds; false after seconds of game time.
        public bool Until(Func<bool> cond, float seconds = 20f)
        {
            int frames = (int)(seconds * 30);
            for (int i = 0; i < frames; i++)
            {
                if (cond()) return true;
                Engine.Step();
                Thread.Sleep(1);
            }
            return cond();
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
            try { Demo.Lib.GlobalSocket.GetInstance(false).close(); } catch (Exception) { }
            Engine.Reset();
        }
    }
}
