using System;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Unity;
using GoogleMobileAds.Api;
using UnityEngine;

namespace DraneTro.Ads.AdMob
{
	public sealed class AdMobAdsService : IAdsService
	{
		private const int REWARDED_RELOAD_AFTER_FAIL_DELAY_SEC = 60;
		private const int INTERSTITIAL_RELOAD_AFTER_FAIL_DELAY_SEC = 60;

		private static readonly ILog m_log = LogManager.GetLogger (typeof(AdMobAdsService));

		private readonly string m_appId;
		private readonly AdMobAdUnitIDs m_adUnitIDs;
		private readonly bool m_testMode;

		private bool m_isInitialized;
		private BannerView m_bannerView;
		private InterstitialAd m_interstitialAd;
		private RewardBasedVideoAd m_rewardedAd;
		private Completer m_interstitialCompleter;
		private Completer m_rewardedCompleter;
		private Completer m_interstitialCacheCompleter;

		public AdMobAdsService(string appId, AdMobAdUnitIDs adUnitIDs, bool testMode)
		{
			m_appId = appId;
			m_adUnitIDs = adUnitIDs;
			m_testMode = testMode;
		}

		public bool interstitialAutoCaching { get; set; }

		public bool isInterstitialAdAvailable
		{
			get { return isInitialized && m_interstitialAd != null && m_interstitialAd.IsLoaded (); }
		}

		public bool isRewardedAdAvailable
		{
			get { return isInitialized && m_rewardedAd != null && m_rewardedAd.IsLoaded (); }
		}

		public bool isRewardedAdLoading
		{
			get { return isInitialized && m_rewardedAd != null; }
		}

		public bool isBannerAdAvailable
		{
			get { return isInitialized; }
		}

		public bool isBannerShown
		{
			get { return isInitialized && m_bannerView != null; }
		}

		public bool isInitialized
		{
			get { return m_isInitialized; }
		}

		#region Initialization

		public Future Initialize()
		{
			return Future.Run (() => {
				if (isInitialized) {
					return;
				}

				m_isInitialized = true;

				m_log.DebugFormat ("Initialize: testMode = {0}", m_testMode);

				MobileAds.Initialize (m_appId);

				LoadRewarded ();

				if (interstitialAutoCaching) {
					LoadInterstitial ();
				}
			});
		}

		public void HideBanner(bool destroy)
		{
			if (!isInitialized) {
				return;
			}

			m_log.Debug ("HideBanner");

			if (destroy) {
				DestroyBanner ();
			} else {
				if (m_bannerView != null) {
					m_bannerView.Hide ();
				}
			}
		}

		public void ShowBanner()
		{
			if (!isBannerAdAvailable) {
				throw new AdsInvalidOperationException ("Banner ad not available");
			}

			LoadBanner ();

			m_log.Debug ("ShowBanner");

			m_bannerView.Show ();
		}

		#endregion

		#region Show ads

		private void CancelAllAds(string sender)
		{
			if (m_interstitialCompleter != null) {
				var error = string.Format ("Interstitial ad cancelled by {0} ads", sender);
				m_interstitialCompleter.CompleteException (new AdsCancelledExcepttion (error));
				m_interstitialCompleter = null;
			}

			if (m_rewardedCompleter != null) {
				var error = string.Format ("Rewarded ad cancelled by {0} ads", sender);
				m_rewardedCompleter.CompleteException (new AdsCancelledExcepttion (error));
				m_rewardedCompleter = null;
			}
		}

		public Future ShowInterstitialAd()
		{
			return Future.Run (() => {
				if (!isInterstitialAdAvailable) {
					throw new AdsInvalidOperationException ("Interstitial ad not available");
				}

				CancelAllAds ("Interstitial");

				m_log.Debug ("ShowInterstitialAd");

				m_interstitialCompleter = new Completer ();
				m_interstitialAd.Show ();

				return m_interstitialCompleter.future;
			});
		}

		public Future ShowRewardedAd()
		{
			return Future.Run (() => {
				if (!isRewardedAdAvailable) {
					throw new AdsInvalidOperationException ("Rewarded ad not available");
				}

				CancelAllAds ("Rewarded");

				m_log.Debug ("ShowRewardedAd");

				m_rewardedCompleter = new Completer ();
				m_rewardedAd.Show ();

				return m_rewardedCompleter.future;
			});
		}

		public Future CacheInterstitial()
		{
			return Future.Run (() => {
				if (!isInitialized) {
					throw new AdsInvalidOperationException ("AdsService not initialized");
				}

				m_log.Debug ("CacheInterstitial");

				if (m_interstitialAd != null) {
					return Future.Value ();
				}

				if (m_interstitialCacheCompleter != null) {
					throw new AdsInvalidOperationException ("Interstitial already caching");
				}

				m_interstitialCacheCompleter = new Completer ();
				LoadInterstitial ();
				return m_interstitialCacheCompleter.future;
			});
		}

		#endregion

		#region Ad Banner

		private void LoadBanner()
		{
			if (m_bannerView != null)
				return;

			m_log.Debug ("LoadBanner");

			var id = GetPlatformDependant (m_adUnitIDs.banner, "ca-app-pub-3940256099942544/6300978111", "ca-app-pub-3940256099942544/2934735716");

			m_bannerView = new BannerView (id, AdSize.SmartBanner, AdPosition.Top);

			m_bannerView.OnAdLoaded += OnBannerLoaded;
			m_bannerView.OnAdFailedToLoad += OnBannerFailedToLoad;
			m_bannerView.OnAdOpening += OnBannerOpening;
			m_bannerView.OnAdClosed += OnBannerViewClosed;
			m_bannerView.OnAdLeavingApplication += OnBannerViewLeavingApplication;

			var request = new AdRequest.Builder ().Build ();
			m_bannerView.LoadAd (request);
		}

		private void DestroyBanner()
		{
			if (m_bannerView == null) {
				return;
			}

			m_log.Debug ("DestroyBanner");

			m_bannerView.OnAdLoaded -= OnBannerLoaded;
			m_bannerView.OnAdFailedToLoad -= OnBannerFailedToLoad;
			m_bannerView.OnAdOpening -= OnBannerOpening;
			m_bannerView.OnAdClosed -= OnBannerViewClosed;
			m_bannerView.OnAdLeavingApplication -= OnBannerViewLeavingApplication;

			m_bannerView.Destroy ();

			m_bannerView = null;
		}

		#endregion

		#region Interstitial Ad

		private void LoadInterstitial()
		{
			DestroyInterstitial ();

			m_log.Debug ("LoadInterstitial");

			var id = GetPlatformDependant (m_adUnitIDs.interstitial, "ca-app-pub-3940256099942544/1033173712", "ca-app-pub-3940256099942544/4411468910");

			m_interstitialAd = new InterstitialAd (id);

			m_interstitialAd.OnAdLeavingApplication += OnInterstitialLeavingApplication;
			m_interstitialAd.OnAdFailedToLoad += OnInterstitialFailedToLoad;
			m_interstitialAd.OnAdOpening += OnInterstitialOpening;
			m_interstitialAd.OnAdClosed += OnInterstitialClosed;
			m_interstitialAd.OnAdLoaded += OnInterstitialAdLoaded;

			var request = new AdRequest.Builder ().Build ();
			m_interstitialAd.LoadAd (request);
		}

		private void DestroyInterstitial()
		{
			if (m_interstitialAd == null) {
				return;
			}

			m_log.Debug ("DestroyInterstitial");

			m_interstitialAd.OnAdLeavingApplication -= OnInterstitialLeavingApplication;
			m_interstitialAd.OnAdFailedToLoad -= OnInterstitialFailedToLoad;
			m_interstitialAd.OnAdOpening -= OnInterstitialOpening;
			m_interstitialAd.OnAdClosed -= OnInterstitialClosed;
			m_interstitialAd.OnAdLoaded -= OnInterstitialAdLoaded;

			m_interstitialAd.Destroy();
			m_interstitialAd = null;
		}
			
		#endregion

		#region Rewarded Ad

		private void LoadRewarded()
		{
			if (m_rewardedAd == null) {
				m_rewardedAd = RewardBasedVideoAd.Instance;

				// Rewarded video ad events
				m_rewardedAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
				m_rewardedAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
				m_rewardedAd.OnAdOpening += HandleRewardBasedVideoOpened;
				m_rewardedAd.OnAdStarted += HandleRewardBasedVideoStarted;
				m_rewardedAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
				m_rewardedAd.OnAdClosed += HandleRewardBasedVideoClosed;
				m_rewardedAd.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
			}

			m_log.Debug ("LoadRewarded");

			var id = GetPlatformDependant (m_adUnitIDs.rewarded, "ca-app-pub-3940256099942544/5224354917", "ca-app-pub-3940256099942544/1712485313");

			var request = new AdRequest.Builder ().Build();

			m_rewardedAd.LoadAd(request, id);
		}

		private void DestroyRewarded()
		{
			if (m_rewardedAd == null) {
				return;
			}

			m_log.Debug ("DestroyRewarded");

			m_rewardedAd.OnAdLoaded -= HandleRewardBasedVideoLoaded;
			m_rewardedAd.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
			m_rewardedAd.OnAdOpening -= HandleRewardBasedVideoOpened;
			m_rewardedAd.OnAdStarted -= HandleRewardBasedVideoStarted;
			m_rewardedAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			m_rewardedAd.OnAdClosed -= HandleRewardBasedVideoClosed;
			m_rewardedAd.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;

			m_rewardedAd = null;
		}

		#endregion

		#region Inner Methods

		private void CompleteInterstitial()
		{
			if (m_interstitialCompleter == null) {
				return;
			}

			m_log.DebugFormat ("CompleteInterstitial");

			m_interstitialCompleter.Complete ();
			m_interstitialCompleter = null;
			DestroyInterstitial ();

			if (interstitialAutoCaching) {
				LoadInterstitial ();
			}
		}

		private void CompleteRewarded(bool finished)
		{
			if (m_rewardedCompleter == null) {
				return;
			}

			m_log.DebugFormat ("CompleteRewarded: finished = {0}", finished);

			if (finished) {
				m_rewardedCompleter.Complete ();
			} else {
				var error = "Rewarded ad cancelled by user";
				m_rewardedCompleter.CompleteException (new AdsCancelledExcepttion (error));
			}

			m_rewardedCompleter = null;

			LoadRewarded ();
		}

		private void CompleteInterstitialCaching(bool finished, string error)
		{
			if (m_interstitialCacheCompleter == null) {
				return;
			}

			m_log.DebugFormat ("CompleteInterstitialCaching: finished = {0}", finished);

			var completer = m_interstitialCacheCompleter;
			m_interstitialCacheCompleter = null;

			if (finished) {
				completer.Complete ();
			} else {
				completer.CompleteException (new AdsFailedToCacheException (error));
			}
		}

		private string GetPlatformDependant(string release, string testAndroid, string testIos)
		{
			if (!m_testMode) {
				return release;
			}

			#if UNITY_EDITOR
			return "unexpected_platform";
			#elif UNITY_ANDROID
			return testAndroid;
			#elif UNITY_IPHONE
			return testIos;
			#else
			return "unexpected_platform";
			#endif

		}
		#endregion

		#region Rewarded Handlers

		public void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("HandleRewardBasedVideoLoaded");
			});
		}

		public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.WarnFormat ("HandleRewardBasedVideoFailedToLoad: reason = {0}", e.Message);

				DestroyRewarded ();

				Timer.Delayed (REWARDED_RELOAD_AFTER_FAIL_DELAY_SEC, () => {
					LoadRewarded ();
				});
			});
		}

		public void HandleRewardBasedVideoOpened(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("HandleRewardBasedVideoOpened");
			});
		}

		public void HandleRewardBasedVideoStarted(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("HandleRewardBasedVideoStarted");
			});
		}

		public void HandleRewardBasedVideoClosed(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("HandleRewardBasedVideoClosed");

				CompleteRewarded (false);
			});
		}

		public void HandleRewardBasedVideoRewarded(object sender, Reward e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("HandleRewardBasedVideoRewarded");

				CompleteRewarded (true);
			});
		}

		public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("HandleRewardBasedVideoLeftApplication");
			});
		}

		#endregion

		#region Admob move all handlers to the Game thread

		// Interstitial handlers

		private void OnInterstitialClosed(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnInterstitialClosed");

				CompleteInterstitial ();
			});
		}

		private void OnInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.WarnFormat ("OnInterstitialFailedToLoad: reason = {0}", e.Message);

				CompleteInterstitialCaching (false, e.Message);

				DestroyInterstitial ();

				if (interstitialAutoCaching) {
					Timer.Delayed (INTERSTITIAL_RELOAD_AFTER_FAIL_DELAY_SEC, () => {
						CacheInterstitial ().Catch<AdsFailedToCacheException> (ex => {});
					});
				}
			});
		}

		private void OnInterstitialLeavingApplication(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnInterstitialLeavingApplication");

				CompleteInterstitial ();
			});
		}

		private void OnInterstitialAdLoaded(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnInterstitialAdLoaded");

				CompleteInterstitialCaching (true, null);
			});
		}

		private void OnInterstitialOpening(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnInterstitialOpening");
			});
		}

		// Banner handlers

		private void OnBannerViewLeavingApplication(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnBannerViewLeavingApplication");
			});
		}

		private void OnBannerViewClosed(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnBannerViewClosed");
			});
		}

		private void OnBannerOpening(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnBannerOpening");
			});
		}

		private void OnBannerFailedToLoad(object sender, AdFailedToLoadEventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.WarnFormat ("OnBannerFailedToLoad: reason={0}", e.Message);
			});
		}

		private void OnBannerLoaded(object sender, EventArgs e)
		{
			Engine.RunOnGameThread (() => {
				m_log.Debug ("OnBannerLoaded");
			});
		}
		#endregion
	}

	public class AdMobAdUnitIDs
	{
		public string banner { get; set; }
		public string interstitial { get; set; }
		public string rewarded { get; set; }
	}

	public class AdsCancelledExcepttion : OperationCanceledException
	{
		public AdsCancelledExcepttion(string message) : base(message)
		{

		}
	}

	public class AdsInvalidOperationException : InvalidOperationException
	{
		public AdsInvalidOperationException(string message) : base(message)
		{

		}
	}

	public class AdsFailedToCacheException : ApplicationException
	{
		public AdsFailedToCacheException(string reason) : base(reason)
		{
			Reason = reason;
		}

		public string Reason { get; private set; }
	}
}
