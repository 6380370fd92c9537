// Stand-in for the Google Mobile Ads rewarded video: it loads at once; a shown ad reports its reward, then closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd s_instance = new RewardBasedVideoAd();
        private bool m_loaded;

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get { return s_instance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Debug.Log("[GoogleMobileAds] Rewarded video loaded " + adUnitId);
            m_loaded = true;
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
            Debug.Log("[GoogleMobileAds] Rewarded video shown, rewarded and closed");
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            // This Reward has no Type or Amount, unlike the SDK's.
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            // All of these fire inside Show; in the SDK they follow the user watching and closing
            // the video.
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
