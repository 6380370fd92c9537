using System;
using DraneTro.Async;
using DraneTro.Storage;
using UnityEngine;
using Xunit;

namespace Game.Tests.Logic
{
    public class AdsTests : EngineTest
    {
        [Fact]
        public void GatesDecideWhichPlacementsAreReady()
        {
            var storage = Services.Storage();
            var account = Services.Account(storage);
            DraneTro.Ads.AdMob.AdMobAdsService service;
            var ads = Services.NewAds(out service);
            // No ad loaded yet: even the ungated placement is not ready.
            Assert.False(ads.IsGameRewardedReady);
            service.Initialize();
            Assert.True(ads.IsGameRewardedReady);

            // compare with restart: cleaning needs 2 losses since its last use.
            Assert.False(ads.IsGameCleaningRewardedReady);
            ads.OnGameDefeat();
            ads.OnGameDefeat();
            Assert.True(ads.IsGameCleaningRewardedReady);
            Show(ads.ShowGameCleaningRewarded());
            Assert.False(ads.IsGameCleaningRewardedReady);
            ads.OnGameDefeat();
            ads.OnGameDefeat();
            Assert.True(ads.IsGameCleaningRewardedReady);

            // interval_minutes: relive twice per 5 minutes, the times kept in storage.
            Show(ads.ShowGameReliveRewarded());
            Assert.True(ads.IsGameReliveRewardedReady);
            Show(ads.ShowGameReliveRewarded());
            Assert.False(ads.IsGameReliveRewardedReady);
            Assert.False(Services.NewAds().IsGameReliveRewardedReady);
            var times = AtomStorage.ParseDateTimeArray(storage.GetString("ads.relive", ""));
            times[0] = DateTime.Now.AddMinutes(-5);
            storage.SetString("ads.relive", AtomStorage.Stringify(times));
            Assert.True(Services.NewAds().IsGameReliveRewardedReady);

            // roulette_gold_fee_percent: gold short of the fee (100) but above half of it.
            Assert.False(ads.IsRouletteRewardedReady);
            account.DecrementGold(240);
            Assert.True(ads.IsRouletteRewardedReady);
            account.DecrementGold(10);
            Assert.False(ads.IsRouletteRewardedReady);
        }

        [Fact]
        public void RewardedShowCompletesOnTheRewardAndShownInterstitialsAreReplaced()
        {
            Services.Account(Services.Storage());
            DraneTro.Ads.AdMob.AdMobAdsService service;
            var ads = Services.NewAds(out service);
            service.Initialize();

            var shown = ads.ShowGameRewarded();
            // The reward comes back on the game thread, on the next frame.
            Assert.False(Done(shown));
            Frames.Step(0.02f);
            Assert.True(Done(shown));
            Assert.True(ads.IsGameRewardedReady);

            // A shown interstitial is cleared, so caching loads another; with auto caching it comes at once.
            service.CacheInterstitial();
            Show(service.ShowInterstitialAd());
            Assert.False(service.isInterstitialAdAvailable);
            service.CacheInterstitial();
            service.interstitialAutoCaching = true;
            Show(service.ShowInterstitialAd());
            Assert.True(service.isInterstitialAdAvailable);
        }

        private static void Show(Future show)
        {
            Frames.Step(0.02f);
            Assert.True(Done(show));
        }

        private static bool Done(Future future)
        {
            var done = false;
            Exception error = null;
            future.Then(() => done = true).Catch(e => error = e);
            Assert.Null(error);
            return done;
        }
    }
}
