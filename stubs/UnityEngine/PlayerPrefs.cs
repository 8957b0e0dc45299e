// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): saved values kept in memory, loaded from the file that
// the host names (Host.PrefsFile) and written back to it by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        /// <summary>Writes every value to Host.PrefsFile (JSON, each value tagged with its type); without one, nothing.</summary>
        public static void Save()
        {
            string path = Host.PrefsFile;
            // Without a host file nothing is written; Unity always has a platform store and also
            // writes it when the application quits, whereas this stub writes values to disk only
            // through this call.
            if (path != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, JsonSerializer.Serialize(Values.ToDictionary(kv => kv.Key, kv => Tag(kv.Value))));
            }
        }

        /// <summary>Host side: the values become the file's (none when there is no file).</summary>
        internal static void Load(string path)
        {
            Values.Clear();
            if (path != null && File.Exists(path))
            {
                foreach (KeyValuePair<string, string> kv in
                    JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
                {
                    string text = kv.Value.Substring(2);
                    Values[kv.Key] = kv.Value[0] == 'i' ? int.Parse(text, CultureInfo.InvariantCulture) :
                        kv.Value[0] == 'f' ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                }
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        private static string Tag(object value)
        {
            return value is int i ? "i:" + i.ToString(CultureInfo.InvariantCulture) :
                value is float f ? "f:" + f.ToString("R", CultureInfo.InvariantCulture) : "s:" + value;
        }
    }
}
