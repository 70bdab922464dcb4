// Stand-in for the Unity engine's PlayerPrefs: a file of "kind key value" lines (UNITY_PREFS_PATH).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static Dictionary<string, object> All => prefs ?? Load();
        static string PathName => Environment.GetEnvironmentVariable("UNITY_PREFS_PATH") ?? "PlayerPrefs.prefs";
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
        static string Unesc(string s) => System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);

        /// <summary>
        /// Not Unity API: reloading the file discards anything set since the last Save.
        /// </summary>
        internal static Dictionary<string, object> Load()
        {
            prefs = new Dictionary<string, object>();
            if (File.Exists(PathName))
                foreach (string line in File.ReadAllLines(PathName))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unesc(p[1]);
                    prefs[key] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
                        : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)Unesc(p[2]);
                }
            return prefs;
        }

        /// <summary>
        /// Values reach the file only when Save is called. Unity also writes them out when the
        /// application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(PathName, All.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string")
            + "\t" + Esc(p.Key) + "\t" + (p.Value is string s ? Esc(s) : Convert.ToString(p.Value, CultureInfo.InvariantCulture))));

        public static bool HasKey(string key) => All.ContainsKey(key);
        public static void DeleteKey(string key) => All.Remove(key);
        public static void DeleteAll() => All.Clear();
        public static void SetInt(string key, int value) => All[key] = value;
        public static void SetFloat(string key, float value) => All[key] = value;
        public static void SetString(string key, string value) => All[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => All.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => All.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => All.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    }
}
