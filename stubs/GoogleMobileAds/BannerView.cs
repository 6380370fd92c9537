// Stand-in for the Google Mobile Ads banner: it loads at once; showing and hiding are only logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string m_adUnitId;

        /// <summary>
        /// The size and position are ignored, and nothing is drawn.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[GoogleMobileAds] Banner loaded " + m_adUnitId);
            // Raised before LoadAd returns; the SDK loads over the network and raises it later.
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            Debug.Log("[GoogleMobileAds] Banner shown");
        }

        public void Hide()
        {
            Debug.Log("[GoogleMobileAds] Banner hidden");
        }

        public void Destroy()
        {
            Debug.Log("[GoogleMobileAds] Banner destroyed");
        }
    }
}
