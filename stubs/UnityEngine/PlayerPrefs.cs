// Stand-in for the Unity engine's PlayerPrefs: values kept in memory and written to a file on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == Player.PlayerPrefsPath) return values;
                values = new Dictionary<string, object>();
                loadedFrom = Player.PlayerPrefsPath;
                if (File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom).Where(l => l.Length > 0))
                    {
                        var p = line.Split('\t');
                        var key = Uri.UnescapeDataString(p[1]);
                        var text = Uri.UnescapeDataString(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                    }
                return values;
            }
        }

        internal static void Forget() => values = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void Save()
        {
            if (string.IsNullOrEmpty(Player.PlayerPrefsPath)) return;
            File.WriteAllLines(Player.PlayerPrefsPath, Values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }
}
