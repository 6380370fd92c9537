namespace DraneTro.Async
{
    /// <summary>
    /// Reports how far a load is, from 0 to 1, with a message to show (null for the default one).
    /// </summary>
    public delegate void ProgressHandler(float progress, string message);
}
