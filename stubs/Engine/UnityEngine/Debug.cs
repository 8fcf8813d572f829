// Stand-in for UnityEngine.Debug: the engine's log, written to the console (the player prints it).
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static event Action<string> Logged;

        static void Write(string prefix, object message)
        {
            string line = prefix + (message == null ? "Null" : message.ToString());
            Console.WriteLine(line);
            var logged = Logged;
            if (logged != null) logged(line);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
    }
}
