using DraneTro.Async;

namespace DraneTro.Ads
{
	public interface IAdsService
	{
		bool isInterstitialAdAvailable { get; }
		bool isRewardedAdAvailable { get; }
		bool isRewardedAdLoading { get; }
		bool isBannerAdAvailable { get; }

		Future Initialize();
		void ShowBanner();
		void HideBanner(bool destroy);
		Future ShowInterstitialAd();

		/// <summary>
		/// Completes when the reward is earned; fails if the ad is closed before that.
		/// </summary>
		Future ShowRewardedAd();
		Future CacheInterstitial();
	}
}
