// Stand-in for the Unity engine: Debug. Messages go to the console: Log and LogWarning to standard
// output, LogError, LogException and failed asserts to standard error. An object is printed with
// its ToString(); null prints "Null". Drawing calls (DrawLine, DrawRay) draw nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static readonly object s_Lock = new object();

        public static bool isDebugBuild => true;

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
        public static void Log(object message, Object context) { Out("", Text(message)); }
        public static void LogFormat(string format, params object[] args) { Out("", string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { Out("", string.Format(format, args)); }

        public static void LogWarning(object message) { Out("Warning: ", Text(message)); }
        public static void LogWarning(object message, Object context) { Out("Warning: ", Text(message)); }
        public static void LogWarningFormat(string format, params object[] args) { Out("Warning: ", string.Format(format, args)); }

        public static void LogError(object message) { Err("Error: ", Text(message)); }
        public static void LogError(object message, Object context) { Err("Error: ", Text(message)); }
        public static void LogErrorFormat(string format, params object[] args) { Err("Error: ", string.Format(format, args)); }

        public static void LogException(Exception exception) { Err("Exception: ", Text(exception)); }
        public static void LogException(Exception exception, Object context) { Err("Exception: ", Text(exception)); }

        public static void Assert(bool condition) { if (!condition) Err("Assertion failed", ""); }
        public static void Assert(bool condition, object message) { if (!condition) Err("Assertion failed: ", Text(message)); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
