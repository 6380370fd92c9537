namespace Assets.game
{
    /// <summary>
    /// The pages of the main scroll; each value is the page index, so the order is fixed.
    /// </summary>
    public enum ScreenType
    {
        Store = 0,
        Sets = 1,
        Home = 2,
        Collection = 3,
        Roulette = 4
    }
}
