using System;
using Assets.game;
using Assets.game.app;
using Assets.game.logic.account;
using Assets.game.logic.weekBonus;
using Assets.game.scenes.commands;
using DraneTro.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    public class AppContextTests : EngineTest
    {
        private class Unknown : ICommand<int> {}
        private class UnknownPlain : ICommand {}

        [Fact]
        public void ContextRoutesCommandsToTheirHandlersAndReportsMissingOnes()
        {
            PlayerPrefs.DeleteAll();
            new GameObject("loop").AddComponent<GameLoop>();
            var context = Locator.Resolve<IAppContext>();
            var account = Locator.Resolve<IAccount>();
            var weekBonus = Locator.Resolve<WeekBonus>();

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
