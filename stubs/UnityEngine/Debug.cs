// Stand-in for the Unity engine's Debug and Random: log lines to Host.log or stdout; a seedable generator.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Host.Log("Warning: " + message);
        public static void LogError(object message) => Host.Log("Error: " + message);
        public static void LogException(Exception exception) => Host.Log("Exception: " + exception);
    }

    public static class Random
    {
        static System.Random rng;
        static System.Random Rng => rng ?? Seed();

        internal static System.Random Seed() => rng = int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out int s) ? new System.Random(s) : new System.Random();

        /// <summary>
        /// Here value and the float Range never reach 1 or max, which Unity's inclusive versions
        /// can return.
        /// </summary>
        public static float value => (float)Rng.NextDouble();
        public static int Range(int min, int max) => max > min ? Rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)Rng.NextDouble() * (max - min);
    }
}
