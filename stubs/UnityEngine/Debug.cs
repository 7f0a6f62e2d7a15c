// Unity stand-in: the console log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }
}
