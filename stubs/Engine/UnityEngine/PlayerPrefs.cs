// Stand-in for UnityEngine.PlayerPrefs: ints and strings by key, kept in a file (written on each change) so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        static Dictionary<string, object> _values;
        static string _path;

        /// <summary>The file; by default "PlayerPrefs.txt" in the current directory. Setting it reads that file.</summary>
        public static string path
        {
            get { return _path ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"); }
            set { _path = value; _values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, object>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length != 3) continue;
                        string key = Unescape(f[1]), value = Unescape(f[2]);
                        if (f[0] == "i") _values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        else _values[key] = value;
                    }
                return _values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
                sb.Append(pair.Value is int ? "i" : "s").Append('\t').Append(Escape(pair.Key))
                  .Append('\t').Append(Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }
    }
}
