// Stand-in for the Unity engine: the console, printed on standard output.
using System;

namespace UnityEngine;

public static class Debug {
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}
