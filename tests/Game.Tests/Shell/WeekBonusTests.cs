/*
 * Checks the seven-day bonus calendar: claiming today's award, the lock and countdown when it is
 * reopened the same day, and whether the next day opens at a time stored in PlayerPrefs. Days
 * collects the day labels of active cells only, so hidden cells are left out. The tests call
 * StartGame rather than StartAtHome, so the calendar is still open when each one begins.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.game;
using Assets.game.scenes.commands;
using Assets.game.views.mainMenu;
using Assets.game.views.storeGrab;
using Assets.game.views.weekBonus;
using DraneTro.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Shell
{
    public class WeekBonusTests : ShellTest
    {
        // The day labels of the cells the calendar shows.
        private static List<string> Days(WeekBonusView calendar)
        {
            var days = new List<string>();
            var cells = calendar.m_itemViewParent;
            for (var i = 0; i < cells.childCount; i++)
                if (cells.GetChild(i).gameObject.activeSelf)
                    days.Add(Text(cells.GetChild(i), "m_dayText"));
            return days;
        }

        [Fact]
        public void GrabClaimsTodaysAwardAndTheCalendarThenWaitsForTheNextDay()
        {
            StartGame();
            var calendar = View<WeekBonusView>();
            // Days 1 and 2 give the same award; each has its own cell.
            Assert.Equal(new[] { "Day 1", "Day 2", "Day 3", "Day 4", "Day 5", "Day 6", "Day 7" }, Days(calendar));
            Assert.Null(Child(calendar, "m_lockedRoot"));
            Click(calendar, "m_grabButton");
            // Claiming day 1 adds 100, so 300 + 100 = 400.
            Assert.Equal(400, account.gold.value);
            Assert.Null(View<WeekBonusView>());
            var grab = View<StoreGrabView>();
            Assert.Equal("Daily bonus", Text(grab, "m_title"));
            Assert.Equal("x100", Text(grab, "m_amountText"));
            Click(grab, "m_grabButton");
            Assert.Null(View<StoreGrabView>());
            Assert.NotNull(View<MainMenuView>());

            // Opened again the same day, the calendar counts down and refuses the claim.
            router.OpenWeekBonus();
            Wait(1);
            calendar = View<WeekBonusView>();
            Assert.False(calendar.m_grabButton.interactable);
            Assert.NotNull(Child(calendar, "m_lockedRoot"));
            Assert.Null(Child(calendar, "m_grabRoot"));
            // Just after a claim the next day is almost 24 hours away, so the countdown starts at
            // 23h 59m.
            Assert.StartsWith("23h 59m", Text(calendar, "m_timeLeft"));
            Exception refused = null;
            // Running the grab command directly fails with InvalidOperationException and pays
            // nothing.
            Locator.Resolve<IAppContext>().ExecuteCommand(new GrabWeekBonusCommand()).Catch(e => refused = e);
            Assert.IsType<InvalidOperationException>(refused);
            Assert.Equal(400, account.gold.value);
            // After one claim, "wb.d" holds 2.
            Assert.Equal(2, PlayerPrefs.GetInt("wb.d", 0));
        }

        [Theory]
        [InlineData(-60, true)]
        [InlineData(60, false)]
        public void TheNextDayOpensOnceItsTimeHasCome(int minutesFromNow, bool opens)
        {
            // Day 1 was claimed the day before: day 2 opens at the stored time.
            PlayerPrefs.SetInt("wb.d", 2);
            // The time is stored as a round-trip "o" string in the invariant culture. -60 puts it
            // an hour in the past and 60 an hour ahead.
            PlayerPrefs.SetString("wb.t", DateTime.Now.AddMinutes(minutesFromNow).ToString("o", CultureInfo.InvariantCulture));
            StartGame();
            var calendar = View<WeekBonusView>();
            // A time an hour in the past opens the calendar; an hour ahead keeps it shut.
            Assert.Equal(opens, calendar != null);
            if (!opens) return;
            Click(calendar, "m_grabButton");
            Assert.Equal(400, account.gold.value);
            // Claiming day 2 pays 100 and moves "wb.d" to 3.
            Assert.Equal(3, PlayerPrefs.GetInt("wb.d", 0));
        }
    }
}
