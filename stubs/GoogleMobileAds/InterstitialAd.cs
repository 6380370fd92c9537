// Stand-in for the Google Mobile Ads interstitial: it loads at once; a shown ad opens, closes and is used up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string m_adUnitId;
        private bool m_loaded;

        public InterstitialAd(string adUnitId)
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
            Debug.Log("[GoogleMobileAds] Interstitial loaded " + m_adUnitId);
            m_loaded = true;
            // Raised before LoadAd returns.
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return m_loaded;
        }

        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            Debug.Log("[GoogleMobileAds] Interstitial shown and closed");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            // Closed follows Opening at once inside Show; in the SDK it comes only when the user
            // dismisses the ad.
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            m_loaded = false;
        }
    }
}
