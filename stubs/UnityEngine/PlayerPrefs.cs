// Stand-in for the Unity engine: PlayerPrefs, kept in the file "PlayerPrefs.txt" in the data folder
// (Application.persistentDataPath). Every Set/Delete writes the file.
// A key holds one type: Get of another type answers the default, as in the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's PlayerPrefs, this class has no DeleteKey, Save, GetInt with a default or
    /// GetFloat without one.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        /// <summary>
        /// Calls here may come from any thread and are serialized by this lock, whereas Unity's
        /// PlayerPrefs throws when called off the main thread.
        /// </summary>
        static readonly object s_Lock = new object();
        static Dictionary<string, object> s_Values;
        static string s_LoadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        // Loads the file of the current data folder (again, if the folder changed).
        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                if (s_Values == null || s_LoadedFrom != path)
                {
                    s_Values = Load(path);
                    s_LoadedFrom = path;
                }
                return s_Values;
            }
        }

        static Dictionary<string, object> Load(string path)
        {
            var d = new Dictionary<string, object>();
            if (!File.Exists(path)) return d;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]);
                string val = Uri.UnescapeDataString(p[2]);
                switch (p[0])
                {
                    case "i":
                        if (int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) d[key] = i;
                        break;
                    case "f":
                        if (float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) d[key] = f;
                        break;
                    case "s":
                        d[key] = val;
                        break;
                }
            }
            return d;
        }

        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var kv in s_Values)
            {
                string type, val;
                if (kv.Value is int i) { type = "i"; val = i.ToString(CultureInfo.InvariantCulture); }
                else if (kv.Value is float f) { type = "f"; val = f.ToString("R", CultureInfo.InvariantCulture); }
                else { type = "s"; val = (string)kv.Value; }
                sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(val)).Append('\n');
            }
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, path, true);
        }

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (s_Lock)
            {
                Values[key] = value;
                Write();
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            if (key == null) return defaultValue;
            lock (s_Lock)
            {
                return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, string.Empty);

        public static bool HasKey(string key)
        {
            if (key == null) return false;
            lock (s_Lock) return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values.Clear();
                Write();
            }
        }

        /// <summary>Stand-in only: forget the loaded values so the next call reads the file again.</summary>
        internal static void Reset()
        {
            lock (s_Lock) { s_Values = null; s_LoadedFrom = null; }
        }
    }
}
