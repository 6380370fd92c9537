/*
 * Tests of the weekly bonus, the timed ads bonus and the ads store, run against fresh PlayerPrefs
 * storage and the shipped JSON config. Each test builds a new instance of the class under test
 * over the same storage to stand for a later launch. Stored wall-clock times are moved back
 * through Services.SetTime instead of waiting.
 */
using System;
using Assets.game.logic;
using Assets.game.logic.adsStore;
using Assets.game.logic.adsTimeBonus;
using Assets.game.logic.analytics;
using Assets.game.logic.analytics.Dummy;
using Assets.game.logic.weekBonus;
using Assets.game.model.adsTimeBonus;
using Assets.game.model.shared.award;
using Assets.game.model.weekBonus;
using DraneTro.Unity;
using Xunit;

namespace Game.Tests.Logic
{
    public class BonusTests : EngineTest
    {
        [Fact]
        public void WeekBonusOpensADayAtATimeAndRestartsAfterAMissedWindow()
        {
            var storage = Services.Storage();
            // Services.Storage() must run first, because Services.config resolves the IConfig that
            // it registers.
            var def = WeekBonusDef.FromJson(Services.config.GetRawNode(Defines.Config.WeekBonus));
            var bonus = new WeekBonus(def);
            Assert.Equal(0, bonus.currentDay.value);
            Assert.False(bonus.canGetNextBonus.value);

            // The main menu starts the cycle: day 1 is ready at once.
            bonus.ActivateNextBonus();
            Assert.Equal(1, bonus.currentDay.value);
            Assert.True(bonus.canGetNextBonus.value);
            Assert.Equal(AwardDef.NewGoldAward(100), bonus.GetAwardByDay(1));
            Assert.Equal("box:box_wood", bonus.GetAwardByDay(4).ToString());
            Assert.Equal("character", bonus.GetTypeByDay(7));

            // Claimed: day 2 is not ready until a day later.
            bonus.ActivateNextBonus();
            Assert.Equal(2, bonus.currentDay.value);
            Assert.False(bonus.canGetNextBonus.value);
            // Measured right after the claim, so only a moment of the day's wait has passed and
            // the remainder sits just under 24 hours.
            Assert.InRange(bonus.timeToNextBonus.value.Value, TimeSpan.FromHours(23.9), TimeSpan.FromHours(24));

            // A day later (the stored open time set back) day 2 is ready.
            Services.SetTime(storage, "wb.t", DateTime.Now.AddMinutes(-1));
            // The new instance reads the open time back from storage, so the moved time decides
            // whether day 2 is ready.
            var later = new WeekBonus(def);
            Assert.Equal(2, later.currentDay.value);
            Assert.True(later.canGetNextBonus.value);

            // Its whole window missed, the cycle restarts at day 1.
            Services.SetTime(storage, "wb.t", DateTime.Now.AddDays(-1).AddMinutes(-1));
            var missed = new WeekBonus(def);
            Assert.Equal(1, missed.currentDay.value);
            Assert.True(missed.canGetNextBonus.value);

            // After the last day comes day 1.
            missed.currentDay.value = def.days.Length;
            missed.ActivateNextBonus();
            Assert.Equal(1, missed.currentDay.value);
        }

        [Fact]
        public void TimedBonusIsReadyAfterItsIntervalAndGivesGoldScaledByTheSpinFee()
        {
            var storage = Services.Storage();
            Services.Account(storage);
            // Registered in Locator before the bonus is built, alongside the account, so the timed
            // bonus finds an IAnalytics when it resolves one.
            Locator.Register<IAnalytics>(new DummyAnalytics());
            var def = AdsTimeBonusDef.FromJson(Services.config.GetRawNode(Defines.Config.AdsTimeBonus));

            // The first launch starts the first award's 5 minute wait.
            var bonus = new AdsTimeBonus(def);
            Assert.False(bonus.hasBonus.value);
            Assert.InRange(bonus.timeLeft.value, TimeSpan.FromMinutes(4.9), TimeSpan.FromMinutes(5));

            Services.SetTime(storage, "dbl", DateTime.Now.AddMinutes(-5));
            bonus = new AdsTimeBonus(def);
            Assert.True(bonus.hasBonus.value);
            // Fee 100 at 0.5 is 50, below the first award's minimum of 100.
            Assert.Equal(AwardDef.NewGoldAward(100), Take(bonus));
            // Taken: the default award's 4 hour wait starts.
            Assert.False(bonus.hasBonus.value);
            // Read just after Take, so almost none of the 240 minute wait has passed yet.
            Assert.InRange(bonus.timeLeft.value, TimeSpan.FromMinutes(239.9), TimeSpan.FromMinutes(240));

            // With the fifth spin fee (500) the default award is 500 * 0.25.
            storage.SetSafeInt("acc.goldFee", 4);
            // The account is rebuilt after the stored fee index changes, so the registered account
            // is created from the new value.
            Services.Account(storage);
            Services.SetTime(storage, "dbl", DateTime.Now.AddMinutes(-240));
            bonus = new AdsTimeBonus(def);
            Assert.True(bonus.hasBonus.value);
            Assert.Equal(AwardDef.NewGoldAward(125), Take(bonus));

            // A skipped wait stays skipped after a restart.
            bonus.SkipTimer();
            // The fresh instance reads its state from storage, so the skip must have been saved
            // there.
            Assert.True(new AdsTimeBonus(def).hasBonus.value);
        }

        [Fact]
        public void AdsStoreCountsAdsWatchedPerItemAcrossLaunches()
        {
            Services.Storage();
            var store = new AdsStore();
            // Left(item, total) gives how many of total ads are still to be watched for that item;
            // with nothing added it is total.
            Assert.Equal(3, store.Left("knife_hunter", 3));
            store.Add("knife_hunter", 1);
            store.Add("knife_hunter", 1);
            Assert.Equal(1, store.Left("knife_hunter", 3));

            var later = new AdsStore();
            // A new store over the same storage still sees the two ads added above.
            Assert.Equal(1, later.Left("knife_hunter", 3));
            Assert.Equal(2, later.Left("box_gift", 2));
            later.Add("knife_hunter", 3);
            // Adding 3 ads to the 2 already counted goes past the total of 3, and Left gives 0.
            Assert.Equal(0, later.Left("knife_hunter", 3));
        }

        private static AwardDef Take(AdsTimeBonus bonus)
        {
            // Stays null if the future returned by Take has not completed by the time Then is
            // attached, because the callback would then run only later.
            AwardDef award = null;
            bonus.Take().Then(a => award = a);
            return award;
        }
    }
}
