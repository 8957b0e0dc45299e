using System.Collections.Generic;
using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// English strings from Resources/Loc/en: one "key TAB value" per line, "\n" in a value is a
    /// line break. Loaded on the first Get.
    /// </summary>
    public static class Loc
    {
        private const string TablePath = "Loc/en";
        private static Dictionary<string, string> Table;

        /// <summary> An unknown key gives the key itself. </summary>
        public static string Get(string key)
        {
            if (Table == null)
            {
                Load();
            }

            string value;
            return key != null && Table.TryGetValue(key, out value) ? value : key;
        }

        private static void Load()
        {
            Table = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>(TablePath);
            if (asset == null)
            {
                LogWrap.LogError("String table not found: " + TablePath);
                return;
            }

            foreach (string line in asset.text.Split('\n'))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0)
                {
                    Table[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
                }
            }
        }
    }
}
