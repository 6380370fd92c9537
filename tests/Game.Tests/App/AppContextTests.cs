using System;
using Assets.game;
using Assets.game.app;
using Assets.game.logic.adsStore;
using Assets.game.logic.weekBonus;
using Assets.game.model.weekBonus;
using Assets.game.scenes.commands;
using DraneTro.Ads.AdMob;
using DraneTro.Unity;
using Game.Tests.Logic;
using UnityEngine;
using Xunit;

namespace Game.Tests.App
{
    [Collection("engine")]
    public class AppContextTests
    {
        private class Unknown : ICommand<int> {}
        private class UnknownPlain : ICommand {}

        [Fact]
        public void ContextRoutesCommandsToTheirHandlersAndReportsMissingOnes()
        {
            var storage = Services.Storage();
            var account = Services.Account(storage);
            AdMobAdsService service;
            Services.NewAds(out service);
            Locator.Register(new AdsStore());
            var weekBonus = new WeekBonus(WeekBonusDef.FromJson(Services.config.GetRawNode(Defines.Config.WeekBonus)));
            Locator.Register(weekBonus);
            new GameObject("loop").AddComponent<GameLoop>();
            var context = (Assets.game.app.AppContext)Locator.Resolve<IAppContext>();
            context.RegisterCommandHandlers();

            weekBonus.ActivateNextBonus();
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
