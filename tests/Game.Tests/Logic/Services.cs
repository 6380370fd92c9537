using System;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.analytics.Dummy;
using Assets.game.logic.stats;
using Assets.game.model.ads;
using DraneTro.Ads;
using DraneTro.Ads.AdMob;
using DraneTro.Config;
using DraneTro.Purchasing;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Game.Tests.Logic
{
    // Registers in Locator what the classes under test resolve, built as the program builds them.
    internal static class Services
    {
        // Fresh PlayerPrefs storage and the shipped JSON config.
        public static IStorage Storage()
        {
            var storage = new PlayerPrefsStorage();
            storage.DeleteAll();
            Locator.Register<IStorage>(storage);
            Locator.Register<IConfig>(new JsonConfig());
            return storage;
        }

        public static IConfig config { get { return Locator.Resolve<IConfig>(); } }

        public static LocalAccount Account(IStorage storage)
        {
            var account = new LocalAccount(storage);
            Locator.Register<IAccount>(account);
            return account;
        }

        // Ads over AdMob on the Google Mobile Ads stand-in; nothing is loaded until service.Initialize().
        public static Ads NewAds(out AdMobAdsService service)
        {
            service = new AdMobAdsService("app", new AdMobAdUnitIDs { banner = "b", interstitial = "i", rewarded = "r" }, false);
            Locator.Register<IAdsService>(service);
            Locator.Register<IStore>(new global::Purchasing.BillingStore());
            Locator.Register(new Stats());
            Locator.Register<IAnalytics>(new DummyAnalytics());
            return NewAds();
        }

        // Another launch's Ads over the same services and storage.
        public static Ads NewAds()
        {
            var ads = new Ads(AdsDef.FromJson(config.GetRawNode(Defines.Config.Ads)));
            Locator.Register(ads);
            return ads;
        }

        // Stored wall-clock times are set back instead of waiting.
        public static void SetTime(IStorage storage, string key, DateTime time)
        {
            AtomStorage.DateTimeValue(storage, key, time).value = time;
        }
    }
}
