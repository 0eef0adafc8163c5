// Stand-in for Unity's PlayerPrefs: kept in the text file named by the environment variable PLAYERPREFS_FILE
// (read on first use, rewritten on every change), or in memory only without it.
// File format, one entry a line: <i|f|s> TAB <key> TAB <value>, with \ TAB CR LF escaped as \\ \t \r \n.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> entries;
        static string file;

        static Dictionary<string, object> Entries
        {
            get
            {
                if (entries == null) Load();
                return entries;
            }
        }

        public static int GetInt(string key) => Entries.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Entries.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => Entries.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => Entries.ContainsKey(key);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteAll()
        {
            Entries.Clear();
            Write();
        }

        static void Set(string key, object value)
        {
            Entries[key] = value;
            Write();
        }

        static void Load()
        {
            entries = new Dictionary<string, object>();
            file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                if (parts[0] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) entries[key] = i;
                else if (parts[0] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) entries[key] = f;
                else if (parts[0] == "s") entries[key] = value;
            }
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
                text.Append(kind).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(file, text.ToString());
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
