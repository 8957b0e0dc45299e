// Stand-in for the Unity engine (UnityEngine.Debug, Random): the log goes to the console and to Host.Logs; random
// numbers come from System.Random.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        private static void Write(string line)
        {
            Host.Logs.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Random
    {
        private static System.Random Rng = new System.Random();

        public static float value { get { return (float)Rng.NextDouble(); } }

        public static void InitState(int seed)
        {
            Rng = new System.Random(seed);
        }

        /// <summary>min inclusive, max exclusive; min when the range is empty.</summary>
        public static int Range(int min, int max)
        {
            return max > min ? Rng.Next(min, max) : min;
        }

        /// <summary>Both ends inclusive.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)(Rng.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min);
        }
    }
}
