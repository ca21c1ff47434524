// Stand-in for the Unity engine: PlayerPrefs, kept in the file PlayerPrefs.txt in Application.persistentDataPath
// (read on first use, written on Save and when the program quits). One entry a line: type, key and value,
// tab-separated, with backslash, tab and line breaks escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string s_LoadedFrom;
        static bool s_Dirty;
        static readonly object s_Lock = new object();

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                string path = FilePath;
                // Because the loaded path is compared with the current one, a change to
                // Application.persistentDataPath throws away the loaded dictionary, unsaved
                // changes included, and reads the file under the new path. Unity's own store does
                // not follow persistentDataPath.
                if (s_Values == null || s_LoadedFrom != path) Load(path);
                return s_Values;
            }
        }

        internal static void Forget()
        {
            lock (s_Lock) { s_Values = null; s_LoadedFrom = null; s_Dirty = false; }
        }

        static void Load(string path)
        {
            s_Values = new Dictionary<string, object>();
            s_LoadedFrom = path;
            s_Dirty = false;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), value = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "i":
                        int i;
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_Values[key] = i;
                        break;
                    case "f":
                        float f;
                        if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) s_Values[key] = f;
                        break;
                    case "s":
                        s_Values[key] = value;
                        break;
                }
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            if (s.IndexOf('\\') < 0) return s;
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException("key");
            lock (s_Lock)
            {
                Values[key] = value;
                s_Dirty = true;
            }
        }

        static object Get(string key)
        {
            if (key == null) return null;
            lock (s_Lock)
            {
                object v;
                return Values.TryGetValue(key, out v) ? v : null;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v = Get(key); return v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v = Get(key); return v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v = Get(key); return v is string ? (string)v : defaultValue; }

        public static bool HasKey(string key) { return Get(key) != null; }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                if (key != null && Values.Remove(key)) s_Dirty = true;
            }
        }

        public static void DeleteAll()
        {
            lock (s_Lock)
            {
                Values.Clear();
                s_Dirty = true;
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                if (s_Values == null || !s_Dirty) return;
                var sb = new StringBuilder();
                foreach (KeyValuePair<string, object> pair in s_Values)
                {
                    string type, text;
                    if (pair.Value is int) { type = "i"; text = ((int)pair.Value).ToString(CultureInfo.InvariantCulture); }
                    else if (pair.Value is float) { type = "f"; text = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture); }
                    else { type = "s"; text = (string)pair.Value; }
                    sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
                }
                Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
                string tmp = s_LoadedFrom + ".tmp";
                File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
                File.Move(tmp, s_LoadedFrom, true);
                s_Dirty = false;
            }
        }
    }
}
