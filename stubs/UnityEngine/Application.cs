// Stand-in for the Unity engine: Application. All data paths are one folder: the environment
// variable GAME_DATA_DIR, default <system temp>/game_data. Quit ends the frame loop (Engine) after
// OnApplicationQuit, unless a receiver calls CancelQuit.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_DataDir;

        internal static string DataDir
        {
            get
            {
                if (s_DataDir == null)
                {
                    string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    if (string.IsNullOrEmpty(d)) d = Path.Combine(Path.GetTempPath(), "game_data");
                    Directory.CreateDirectory(d);
                    s_DataDir = d;
                }
                return s_DataDir;
            }
        }

        public static string persistentDataPath => DataDir;
        public static string temporaryCachePath => DataDir;

        public static int targetFrameRate { get; set; } = -1;

        internal static bool s_QuitRequested, s_QuitCancelled;

        public static void Quit() { s_QuitRequested = true; }

        public static void CancelQuit() { s_QuitCancelled = true; }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        internal static void Reset()
        {
            s_QuitRequested = s_QuitCancelled = false;
            targetFrameRate = -1;
            s_DataDir = null;
        }
    }
}
