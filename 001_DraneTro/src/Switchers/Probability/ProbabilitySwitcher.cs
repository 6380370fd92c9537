namespace DraneTro.Switchers.Probability
{
    /// <summary>
    /// An item weighed by its probability; the weights need not sum to one.
    /// </summary>
    public interface IProbabilityItem
    {
        float probability { get; }
    }

    /// <summary>
    /// Picks an item with a chance proportional to its probability.
    /// </summary>
    public class ProbabilitySwitcher<T> : ISwitcher<T> where T : IProbabilityItem
    {
        public T Switch(T[] items)
        {
            var total = 0f;
            foreach (var item in items)
            {
                total += item.probability;
            }
            var roll = (float)(System.Random.Shared.NextDouble() * total);
            foreach (var item in items)
            {
                roll -= item.probability;
                if (roll < 0f)
                {
                    return item;
                }
            }
            return items[items.Length - 1];
        }
    }
}
