namespace Assets.game
{
    /// <summary>
    /// Which parts of the shared header and the footer a scene shows; null leaves that part as it is.
    /// </summary>
    public class HeaderState
    {
        public bool? back;
        public bool? gold;
        public bool? ticket;
        public bool? settings;
        public bool? footer;
    }
}
