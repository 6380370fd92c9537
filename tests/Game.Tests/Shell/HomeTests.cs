/*
 * Checks Home's navigation: the play and PvP buttons, the quit alert raised by back, the footer's
 * page switching, the roulette badge and how the scroll snap handles a bad page index. Each test
 * starts at Home and finds the current page through ShellTest's Page helper, which returns the
 * scroll snap's child at the current page.
 */
using System;
using Assets.game.views.alertBox;
using Assets.game.views.collection;
using Assets.game.views.currencies;
using Assets.game.views.footerPanel;
using Assets.game.views.levelsMap;
using Assets.game.views.mainMenu;
using Assets.game.views.MainScrollView;
using Assets.game.views.pvpLock;
using Assets.game.views.roulette;
using Assets.game.views.sets;
using Assets.game.views.store;
using UnityEngine;
using Xunit;

namespace Game.Tests.Shell
{
    public class HomeTests : ShellTest
    {
        [Fact]
        public void PlayOpensTheLevelsMap()
        {
            StartAtHome();
            Click(View<MainMenuView>(), "m_playButton");
            // The levels map is checked only after a one-second wait, and by then Home's scroll
            // view is gone.
            Wait(1);
            Assert.NotNull(View<LM_View>());
            Assert.Null(View<MainScrollView>());
        }

        [Fact]
        public void PvpShowsTheLockNoticeWhoseCloseReturnsHome()
        {
            StartAtHome();
            Click(View<MainMenuView>(), "m_pvpButton");
            var notice = View<PvpLockView>();
            // A fresh account has collected none of the four sets.
            Assert.Equal("Collect sets to unlock PvP: 0/4", Text(notice, "m_requirementText"));
            Click(notice, "m_closeButton");
            Assert.Null(View<PvpLockView>());
            Assert.NotNull(Page().GetComponent<MainMenuView>());
        }

        [Fact]
        public void BackOnHomeAsksBeforeQuittingAndOnlyExitQuits()
        {
            StartAtHome();
            Back();
            var alert = View<AlertBoxView>();
            Assert.Equal("Exit", Text(alert, "m_title"));
            Assert.Equal("Stay", Text(alert, "m_positiveText"));
            // Here the positive button is labeled Stay, so it closes the alert and Home stays the
            // current page.
            Click(alert, "m_positioveButton");
            Assert.Null(View<AlertBoxView>());
            Assert.False(quit);
            Assert.NotNull(Page().GetComponent<MainMenuView>());

            Back();
            alert = View<AlertBoxView>();
            Assert.Equal("Exit", Text(alert, "m_negativeText"));
            // Only the negative button, labeled Exit, sets the quit flag that ShellTest watches
            // through Application.quitting.
            Click(alert, "m_negativeButton");
            Assert.True(quit);
        }

        [Fact]
        public void EachFooterButtonBringsItsPage()
        {
            StartAtHome();
            var footer = View<FooterPanelView>();
            // Each pair is a footer button and the view type expected on the page it brings up.
            // The last pair returns to the main menu.
            var pages = new[]
            {
                Tuple.Create("m_shopButton", typeof(StoreView)), Tuple.Create("m_SetsButton", typeof(SetsView)),
                Tuple.Create("m_collectionButton", typeof(CollectionView)), Tuple.Create("m_rouletteButton", typeof(RouletteView)),
                Tuple.Create("m_playButton", typeof(MainMenuView))
            };
            // The camera move of each switch fails without the menu scene's MenuControl; the page still switches.
            foreach (var page in pages)
            {
                Click(footer, page.Item1);
                Assert.NotNull(Page().GetComponent(page.Item2));
            }
            // The header's add-ticket button leads to the store too.
            Click(View<CurrenciesView>().ticket, "m_addButton");
            Assert.NotNull(Page().GetComponent<StoreView>());
        }

        [Fact]
        public void TheRouletteBadgeCountsTheSpinsTheTicketsPayFor()
        {
            StartAtHome();
            var footer = View<FooterPanelView>();
            // The badge starts at 3. After DecrementTicket(3) it shows an empty string rather than
            // 0.
            Assert.Equal("3", Text(footer, "m_spinCount"));
            account.DecrementTicket(3);
            Wait(Frame);
            Assert.Equal("", Text(footer, "m_spinCount"));
        }

        [Fact]
        public void APageIndexPastTheLastIsIgnored()
        {
            StartAtHome();
            // Index 5 is sent straight to the page-changed event, and the main menu stays the
            // current page.
            View<MainScrollView>().ScrollSnap.OnSelectionPageChangedEvent.Invoke(5);
            Wait(Frame);
            Assert.NotNull(Page().GetComponent<MainMenuView>());
        }
    }
}
