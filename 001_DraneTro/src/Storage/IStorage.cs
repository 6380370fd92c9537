namespace DraneTro.Storage
{
    /// <summary>
    /// Key-value storage of ints and strings; changes are kept for good on Save.
    /// </summary>
    public interface IStorage
    {
        bool HasKey(string key);
        int GetInt(string key, int defaultValue);
        void SetInt(string key, int value);
        string GetString(string key, string defaultValue);
        void SetString(string key, string value);
        void DeleteAll();
        void Save();
    }
}
