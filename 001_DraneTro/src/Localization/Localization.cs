using System.Collections.Generic;
using System.Text.Json;
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Localization
{
    /// <summary>
    /// Texts by key from the table of the current locale (Resources "localization/&lt;locale&gt;",
    /// a JSON object of key to text). "{name}" in a text is replaced with the value passed after
    /// that name. The chosen locale is kept in PlayerPrefs; reading a text inside an atom makes
    /// it follow locale changes.
    /// </summary>
    public static class Localization
    {
        private const string DEFAULT_LOCALE = "en";
        private const string PREFS_KEY = "locale";
        private const string TABLES_PATH = "localization/";

        private static readonly Dictionary<string, Dictionary<string, string>> s_tables = new Dictionary<string, Dictionary<string, string>>();
        private static readonly IMutableAtom<string> s_locale = Atom.Value(PlayerPrefs.GetString(PREFS_KEY, DEFAULT_LOCALE));

        public static string currentLocale
        {
            get { return s_locale.value; }
        }

        public static void SetLocale(string locale)
        {
            PlayerPrefs.SetString(PREFS_KEY, locale);
            s_locale.value = locale;
        }

        /// <summary>
        /// A key missing from the table gives the key itself.
        /// </summary>
        public static string Localize(this string key, params object[] nameValuePairs)
        {
            string text;
            if (!GetTable(currentLocale).TryGetValue(key, out text))
            {
                return key;
            }
            for (var i = 0; i + 1 < nameValuePairs.Length; i += 2)
            {
                text = text.Replace("{" + nameValuePairs[i] + "}", string.Format("{0}", nameValuePairs[i + 1]));
            }
            return text;
        }

        private static Dictionary<string, string> GetTable(string locale)
        {
            Dictionary<string, string> table;
            if (!s_tables.TryGetValue(locale, out table))
            {
                table = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>(TABLES_PATH + locale).text);
                s_tables.Add(locale, table);
            }
            return table;
        }
    }
}
