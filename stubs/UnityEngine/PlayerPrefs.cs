// Stand-in for the Unity engine, written from the project's callers (not Unity's code): PlayerPrefs.
// Values live in <ELDETO_PREFS_DIR or ./.prefs>/PlayerPrefs.json, written on each change, so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, string> values;   // "s:text", "i:123", "f:1.5"
        static string loadedFrom;

        /// <summary>The app's own folder on the phone: ELDETO_PREFS_DIR, or ./.prefs.</summary>
        internal static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("ELDETO_PREFS_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), ".prefs");
                return Path.GetFullPath(dir);
            }
        }

        static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    values = new Dictionary<string, string>();
                    try
                    {
                        if (File.Exists(path))
                            values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? values;
                    }
                    catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message); }
                }
                return values;
            }
        }

        static string Get(string key) { lock (gate) return Values.TryGetValue(key, out string v) ? v : null; }
        /// <summary>
        /// Every change here is written to the JSON file at once, including deletions through
        /// DeleteKey; Unity keeps changes in memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, string v)
        {
            lock (gate)
            {
                if (v == null) Values.Remove(key); else Values[key] = v;
                Save();
            }
        }

        public static void Save()
        {
            lock (gate)
            {
                string path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v = Get(key);
            return v != null && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }
        public static void SetString(string key, string value) { Set(key, "s:" + (value ?? "")); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key);
            return v != null && v.StartsWith("i:") && int.TryParse(v.Substring(2), NumberStyles.Integer, CultureInfo.InvariantCulture, out int r) ? r : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }

        public static void DeleteKey(string key) { Set(key, null); }
    }
}
