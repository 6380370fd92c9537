namespace DraneTro.Switchers.Random
{
    /// <summary>
    /// Picks any of the items with equal chance.
    /// </summary>
    public class RandomSwitcher<T> : ISwitcher<T>
    {
        public T Switch(T[] items)
        {
            return items[System.Random.Shared.Next(items.Length)];
        }
    }
}
