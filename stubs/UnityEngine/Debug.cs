// Stand-in for the Unity engine's Debug: log lines go to Host.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Host.Log.WriteLine(message); }
        public static void LogWarning(object message) { Host.Log.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Host.Log.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception)
        {
            var lines = new System.Collections.Generic.List<string> { exception.GetType().FullName + ": " + exception.Message };
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))   // the reflection frames of the message call left out
                if (line.Length > 0 && !line.Contains("System.Reflection.") && !line.Contains("InvokeStub_")) lines.Add(line.TrimEnd('\r'));
            Host.Log.WriteLine(string.Join(Environment.NewLine, lines));
        }
    }
}
