using Assets.game.views.currencies;
using Assets.game.views.footerPanel;
using Assets.game.views.mainMenu;
using Assets.game.views.preloader;
using Assets.game.views.weekBonus;
using Xunit;

namespace Game.Tests.Shell
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartShowsHomeWithTheHeaderAndFooter()
        {
            StartGame();
            Assert.Null(View<PreloaderView>());
            // The week bonus pops up over Home on a first start; back closes it.
            Assert.NotNull(View<WeekBonusView>());
            Back();
            Assert.Null(View<WeekBonusView>());
            var header = View<CurrenciesView>();
            Assert.Equal("300", Text(header, "m_amount"));
            Assert.NotNull(View<FooterPanelView>());
            Assert.NotNull(View<MainMenuView>());
        }
    }
}
