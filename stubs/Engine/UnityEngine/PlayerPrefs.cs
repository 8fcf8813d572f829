// Stand-in for UnityEngine.PlayerPrefs: ints and strings by key, kept in a JSON file (written on each change) so they survive a restart.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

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
                Dictionary<string, object> saved = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(
                    File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : null;
                if (saved != null)
                    foreach (KeyValuePair<string, object> pair in saved) _values[pair.Key] = pair.Value is long ? (int)(long)pair.Value : pair.Value;
                return _values;
            }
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

        static void Save() { File.WriteAllText(path, JsonConvert.SerializeObject(Values)); }
    }
}
