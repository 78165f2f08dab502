// Stand-in for the Unity engine: PlayerPrefs. Not Unity's code. Kept in memory, as text; a missing
// key, or one that does not read as the type asked for, gives the default (0 or "").
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static string GetString(string key) { return GetString(key, string.Empty); }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return prefs.ContainsKey(key) && int.TryParse(prefs[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return prefs.ContainsKey(key) && float.TryParse(prefs[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return prefs.ContainsKey(key) ? prefs[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }
}
