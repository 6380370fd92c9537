/*
 * Offers the urn-cleaning action gated on a rewarded ad. canClean reports whether the ad is ready,
 * and Clean shows it and records the analytics event only after the ad future completes.
 */
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.interators
{
    internal class UrnInteractor
    {
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly Ads m_ads = Locator.Resolve<Ads>();

        public UrnInteractor()
        { }

        public bool canClean => m_ads.IsGameCleaningRewardedReady;

        public Future Clean()
        {
            return m_ads.ShowGameCleaningRewarded().Then(() => m_analytics.WatchGameCleaningRewardedAd());
        }
    }
}
