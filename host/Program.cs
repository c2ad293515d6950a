// The start program: plays the engine's part. It registers the scene table, loads the first scene
// and runs the frame loop until Application.Quit, with the console between frames.
//   dotnet run --project host                 console lines from standard input
//   dotnet run --project host -- script.txt   console lines from a script file
// Either way the program quits at the end of the input. HTTP_PROXY (read by the WWW stand-in) points
// the client's HTTP at the game server stand-in, by default at its port 9180 on this machine;
// GAME_DATA_DIR sets the data folder.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HTTP_PROXY"))
                && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
            {
                Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:9180");
            }
            var console = new HostConsole();
            if (args.Length > 0)
            {
                if (!File.Exists(args[0]))
                {
                    System.Console.Error.WriteLine("no script file " + args[0]);
                    return 2;
                }
                console.ReadScript(args[0]);
            }
            else
            {
                console.ReadInBackground(System.Console.In);
            }

            SceneTable.Register();
            UnityEngine.SceneManagement.SceneManager.LoadScene(SceneTable.FirstScene);
            Engine.Run(console.Pump);

            System.Console.Out.Flush();
            // the client's own threads (socket, receive pool) must not keep the process alive
            Environment.Exit(0);
            return 0;
        }
    }
}
