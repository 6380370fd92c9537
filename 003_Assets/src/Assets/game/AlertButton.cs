namespace Assets.game
{
    /// <summary>
    /// The answer to an alert; Cancel when it was closed without a button.
    /// </summary>
    public enum AlertButton
    {
        Positive,
        Negative,
        Cancel
    }
}
