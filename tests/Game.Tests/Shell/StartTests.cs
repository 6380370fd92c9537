/*
 * Checks a launch from outside the menu scene and the header's link to the account. The launch
 * test loads the Boot scene, starts the game, and follows the preloader and loader away. It then
 * closes the week bonus pop-up and checks the header and footer on Home.
 */
using Assets.game.views.currencies;
using Assets.game.views.footerPanel;
using Assets.game.views.loader;
using Assets.game.views.mainMenu;
using Assets.game.views.MainScrollView;
using Assets.game.views.preloader;
using Assets.game.views.weekBonus;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Shell
{
    public class StartTests : ShellTest
    {
        [Fact]
        public void StartShowsTheLoaderThenHomeWithTheHeaderAndFooter()
        {
            // A launch starts outside the menu scene, whatever an earlier test loaded.
            SceneManager.LoadSceneAsync("Boot");
            Wait(0.2f);
            StartGame(Frame);
            Assert.NotNull(View<PreloaderView>());
            // Right after the start, the loader reads 0%.
            Assert.Equal("LOADING 0%", Text(View<LoaderView>(), "m_message"));
            Wait(1);
            Assert.Null(View<PreloaderView>());
            Assert.Null(View<LoaderView>());
            // The week bonus pops up over Home on a first start; back closes it.
            Assert.NotNull(View<WeekBonusView>());
            Back();
            Assert.Null(View<WeekBonusView>());
            var header = View<CurrenciesView>();
            // A fresh account starts with 300 gold and 3 tickets.
            Assert.Equal("300", Text(header.gold, "m_amount"));
            Assert.Equal("3", Text(header.ticket, "m_amount"));
            Assert.NotNull(Child(header, "m_settingsButton"));
            Assert.NotNull(View<FooterPanelView>());
            Assert.NotNull(Page().GetComponent<MainMenuView>());
        }

        [Fact]
        public void HeaderFollowsTheAccount()
        {
            StartAtHome();
            // 300 - 120 = 180, and the header shows it after a frame.
            account.DecrementGold(120);
            Wait(Frame);
            Assert.Equal("180", Text(View<CurrenciesView>().gold, "m_amount"));
        }
    }
}
