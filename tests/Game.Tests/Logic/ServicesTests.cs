/*
 * Checks two services without a scene. MultiAnalytics passes one call to each of its backends, and
 * the test reads their console lines back. Localization fills key parameters and follows a locale
 * switch. A last check compares the key sets of the English and Russian tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Assets.game.logic.analytics;
using Assets.game.logic.analytics.AppMetrica;
using Assets.game.logic.analytics.AppsFlyer;
using Assets.game.logic.analytics.firebase;
using DraneTro.Async;
using DraneTro.Localization;
using UnityEngine;
using Xunit;

namespace Game.Tests.Logic
{
    public class ServicesTests : EngineTest
    {
        [Fact]
        public void MultiAnalyticsSendsEachEventToEveryBackendInOrder()
        {
            var analytics = new MultiAnalytics(new List<IAnalytics> { new AppMetricaAnalytics(), new AppsFlyerAnalytics(), new FirebaseAnalytics() });
            var output = new StringWriter();
            var console = Console.Out;
            // Each backend writes its event to the console, so the output is captured here, and
            // the original writer is put back in finally even if a call throws.
            Console.SetOut(output);
            try
            {
                analytics.WatchRouletteRewardedAd();
                // AppsFlyer reports rewarded ads only.
                analytics.OpenStore();
            }
            finally
            {
                Console.SetOut(console);
            }
            // For each call the lines follow the list order: AppMetrica, AppsFlyer, Firebase.
            // Empty entries are dropped, so a trailing newline adds no line.
            Assert.Equal(new[]
            {
                "[AppMetrica] WatchAd {\"rewarded\":\"roulette\"}",
                "[AppsFlyer] watchRewardedAd {\"place\":\"roulette\"}",
                "[Firebase] watch_rewarded place=roulette",
                "[AppMetrica] OpenStore",
            }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void LocalizationFillsParametersAndFollowsTheLocaleSwitch()
        {
            // Clearing PlayerPrefs removes any stored locale before English is set.
            PlayerPrefs.DeleteAll();
            Localization.SetLocale("en");
            try
            {
                Assert.Equal("Purchases restored: 3", "RESTOREPURCHASES_DESC".Localize("num", 3));
                Assert.Equal("NO_SUCH_KEY", "NO_SUCH_KEY".Localize());
                // Atom.Func recomputes the title, so reading value after the switch gives the
                // Russian text without another Localize call.
                var title = Atom.Func(() => "RESETACCOUNT_TITLE".Localize());
                Assert.Equal("Reset progress", title.value);

                Localization.SetLocale("ru");
                Assert.Equal("ru", PlayerPrefs.GetString("locale", null));
                Assert.Equal("Восстановлено покупок: 3", "RESTOREPURCHASES_DESC".Localize("num", 3));
                Assert.NotEqual("Reset progress", title.value);
            }
            finally
            {
                // English is set again so that later tests do not start in Russian.
                Localization.SetLocale("en");
            }
            // Both tables hold the same keys.
            var en = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>("localization/en").text);
            var ru = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>("localization/ru").text);
            // SortedSet makes the comparison ignore the order of the keys in each file.
            Assert.Equal(new SortedSet<string>(en.Keys), new SortedSet<string>(ru.Keys));
        }
    }
}
