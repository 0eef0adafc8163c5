// Stand-in for Unity's PlayerPrefs: kept in the text file named by the environment variable PLAYERPREFS_FILE
// (read on first use, rewritten on every change), or in memory only without it.
// File format, one entry a line: <i|f|s> TAB <key> TAB <value>.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> entries = new Dictionary<string, object>();
        static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

        // Read on first use.
        static PlayerPrefs()
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                string key = parts[1], value = parts[2];
                if (parts[0] == "i") entries[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") entries[key] = float.Parse(value, CultureInfo.InvariantCulture);
                else entries[key] = value;
            }
        }

        public static int GetInt(string key) => entries.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => entries.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => entries.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => entries.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            entries.Clear();
            Write();
        }

        static void Set(string key, object value)
        {
            entries[key] = value;
            // Each change is written to the file at once; Unity holds changes in memory until
            // PlayerPrefs.Save or the application quits.
            Write();
        }

        static void Write()
        {
            if (string.IsNullOrEmpty(file)) return;
            var text = new StringBuilder();
            foreach (KeyValuePair<string, object> e in entries)
            {
                string kind = e.Value is int ? "i" : e.Value is float ? "f" : "s";
                string value = e.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                text.Append(kind).Append('\t').Append(e.Key).Append('\t').Append(value).Append('\n');
            }
            File.WriteAllText(file, text.ToString());
        }
    }
}
