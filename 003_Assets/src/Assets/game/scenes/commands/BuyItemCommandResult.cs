namespace Assets.game.scenes.commands
{
    /// <summary>
    /// Full: paid and awarded. Partial: an ad was watched, but more views are needed.
    /// </summary>
    public enum BuyItemCommandResult
    {
        Full,
        Partial
    }
}
