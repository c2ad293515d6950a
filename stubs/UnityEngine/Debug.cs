// Stand-in for the Unity engine: Debug. Messages go to the console: Log to standard output,
// LogError and LogException to standard error. An object is printed with its ToString(); null
// prints "Null".
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();

        static string Text(object message) => message == null ? "Null" : message.ToString();

        static void Out(string prefix, string text)
        {
            lock (s_Lock) Console.Out.WriteLine(prefix + text);
        }

        static void Err(string prefix, string text)
        {
            lock (s_Lock) Console.Error.WriteLine(prefix + text);
        }

        public static void Log(object message) { Out("", Text(message)); }

        public static void LogError(object message) { Err("Error: ", Text(message)); }

        public static void LogException(Exception exception) { Err("Exception: ", Text(exception)); }
    }
}
