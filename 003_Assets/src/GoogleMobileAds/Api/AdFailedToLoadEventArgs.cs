namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Ad failed to load event args.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>Error message describing the reason an ad failed to load.</value>
        public string Message { get; set; }
    }
}
