// Part of the Unity engine stand-in: PlayerPrefs, kept in a plain text file (key, type, value a line).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(Host.PlayerPrefsPath))
                    foreach (string line in File.ReadAllLines(Host.PlayerPrefsPath))
                    {
                        string[] f = line.Split('\t');
                        if (f.Length == 3) prefs[Unescape(f[0])] = f[1] == "int" ? (object)int.Parse(f[2]) : Unescape(f[2]);
                    }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static void DeleteKey(string key) { Prefs.Remove(key); }

        /// <summary>
        /// The file is written only here, unlike Unity, which also saves the preferences on quit.
        /// </summary>
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> p in Prefs)
                sb.Append(Escape(p.Key)).Append(p.Value is int ? "\tint\t" + p.Value : "\tstring\t" + Escape((string)p.Value)).Append('\n');
            File.WriteAllText(Host.PlayerPrefsPath, sb.ToString());
        }

        internal static void Forget() { prefs = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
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
    }
}
