namespace DraneTro.Switchers
{
    /// <summary>
    /// Picks one of the given items.
    /// </summary>
    public interface ISwitcher<T>
    {
        T Switch(T[] items);
    }
}
