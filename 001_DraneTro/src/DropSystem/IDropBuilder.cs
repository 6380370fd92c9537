namespace DraneTro.DropSystem
{
    public interface IDropBuilder
    {
        string name { get; }
        bool HasDrop(IDropBuilderContext context);
        object Build(IDropBuilderContext context);
    }

    /// <summary>
    /// Supplied by the caller: keeps the builders' use counts by key and gives them random numbers.
    /// </summary>
    public interface IDropBuilderContext
    {
        int GetInt(string key, int defaultValue);
        void SetInt(string key, int value);
        float NextRandom(float min, float max);
    }
}
