// Stand-in for UnityEngine.Debug: messages go to standard output, errors and exceptions to standard error.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogErrorFormat(string format, params object[] args) { Console.Error.WriteLine(format, args); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
        // Nothing is drawn.
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
