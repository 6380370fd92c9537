namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Custom native event args.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the native ad.
        /// </summary>
        /// <value>Native ad for the Custom Native Template Ad format.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
