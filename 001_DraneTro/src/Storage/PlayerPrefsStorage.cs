/*
 * Maps each IStorage call straight onto the matching PlayerPrefs method. These keys share one
 * store with anything else that uses PlayerPrefs directly, such as the saved locale in
 * Localization.
 */
using UnityEngine;

namespace DraneTro.Storage
{
    /// <summary>
    /// Storage over the engine's PlayerPrefs.
    /// </summary>
    public class PlayerPrefsStorage : IStorage
    {
        public bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public void DeleteAll()
        {
            // Clears every PlayerPrefs key, including ones not written through this class, such as
            // the saved locale.
            PlayerPrefs.DeleteAll();
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
