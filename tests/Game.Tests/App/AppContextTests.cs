/*
 * Drives the app context with real and unknown commands. A week-bonus grab must add the day-1
 * award to gold, and a second grab must fail with InvalidOperationException through Catch on the
 * returned result. An unknown command with a result fails the same way with
 * CommandHandlerNotFoundException, while an unknown plain command throws at the call.
 */
using System;
using Assets.game;
using Assets.game.app;
using Assets.game.logic.weekBonus;
using Assets.game.scenes.commands;
using DraneTro.Unity;
using Xunit;

namespace Game.Tests.App
{
    public class AppContextTests : GameTest
    {
        private class Unknown : ICommand<int> {}
        private class UnknownPlain : ICommand {}

        [Fact]
        public void ContextRoutesCommandsToTheirHandlersAndReportsMissingOnes()
        {
            StartGame(0);
            var context = Locator.Resolve<IAppContext>();
            var weekBonus = Locator.Resolve<WeekBonus>();

            // Day 0 means no bonus is active yet, so one is activated first and the grab has an
            // award, expected to be day 1's.
            if (weekBonus.currentDay.value == 0) weekBonus.ActivateNextBonus();
            var gold = account.gold.value;
            context.ExecuteCommand(new GrabWeekBonusCommand());
            Assert.Equal(gold + weekBonus.GetAwardByDay(1).amount, account.gold.value);
            Exception refused = null;
            context.ExecuteCommand(new GrabWeekBonusCommand()).Catch(e => refused = e);
            Assert.IsType<InvalidOperationException>(refused);

            Exception missing = null;
            context.ExecuteCommand(new Unknown()).Catch(e => missing = e);
            Assert.IsType<CommandHandlerNotFoundException>(missing);
            Assert.Throws<InvalidOperationException>(() => { context.ExecuteCommand(new UnknownPlain()); });
        }
    }
}
