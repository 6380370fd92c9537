// Stand-in for Unity's PlayerPrefs: ints and strings in memory, written by Save to a JSON file under Application.persistentDataPath and read back at start.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly string s_path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        private static readonly Dictionary<string, object> s_values = Load();

        public static bool HasKey(string key)
        {
            return s_values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return s_values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return s_values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_values[key] = value;
        }

        public static void DeleteAll()
        {
            s_values.Clear();
        }

        /// <summary>
        /// Only Save writes the file here; Unity also writes prefs to disk when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(s_path, JsonSerializer.Serialize(s_values));
        }

        private static Dictionary<string, object> Load()
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(s_path)) return values;
            foreach (var pair in JsonNode.Parse(File.ReadAllText(s_path)).AsObject())
            {
                var value = pair.Value.AsValue();
                values[pair.Key] = value.GetValueKind() == JsonValueKind.Number ? value.GetValue<int>() : (object)value.GetValue<string>();
            }
            return values;
        }
    }
}
