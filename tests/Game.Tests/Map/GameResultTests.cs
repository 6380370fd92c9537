/*
 * Drives the game result view from the home screen. Each test opens the view through the router
 * with a bundle of level, old and new stars and awards. It then presses one button and checks the
 * gold, tickets and screen that follow. The sums rest on the 300 gold the home start leaves, as
 * the double test's total shows.
 */
using Assets.game;
using Assets.game.logic.rateUs;
using Assets.game.model.shared.award;
using Assets.game.views.game;
using Assets.game.views.gameResult;
using Assets.game.views.levelsMap;
using Assets.game.views.mainMenu;
using Assets.game.views.rateUs;
using Assets.game.views.starterpack;
using DraneTro.Unity;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Map
{
    public class GameResultTests : MapTest
    {
        // The result as SingleGameScene opens it once the door is reached.
        private static GameResultView OpenResult(string level, int levelNum, int oldStars, int newStars, params AwardDef[] awards)
        {
            router.OpenGameResult(new GameResultBundle { levelNum = levelNum, levelDef = Level(level), oldStars = oldStars, newStars = newStars, awards = awards });
            // The wait gives the view time to open before View looks it up.
            Wait(1);
            return View<GameResultView>();
        }

        [Fact]
        public void TakeGrantsTheNewStarsGoldAndTheAwardsThenAsksForARatingAndOpensTheMap()
        {
            StartAtHome();
            // The third level finished: time to ask for a rating.
            for (var i = 0; i < 3; i++) Locator.Resolve<RateUs>().OnNewLevelComplete();
            // RateUs has now counted three completed levels, so the take press below ends in the
            // rating prompt.
            var result = OpenResult("level_1", 1, 1, 3, AwardDef.NewGoldAward(40), AwardDef.NewTicketAward(2));
            Assert.Equal("Level 1", Text(result, "m_levelNumText"));
            // Stars 2 and 3 are new: 15 + 25.
            Assert.Equal("Reward: 40", Text(result, "m_starsReward"));
            // The doubled amount is the star reward plus the 40-gold award: 40 + 40 = 80.
            Assert.Equal("Reward: 80", Text(result, "m_doubleTakeAmountText"));
            Assert.NotNull(Child(result, "m_newRecordRoot"));

            Click(result, "m_takeButton");
            // 300 + 40 from the stars + 40 from the award = 380; the two-ticket award brings the
            // tickets to 5.
            Assert.Equal(380, account.gold.value);
            Assert.Equal(5, account.tickets.value);
            // Cancelling the rating prompt lets the flow go on to the map.
            Click(View<RateUsView>(), "m_cancelButton");
            Wait(1);
            Assert.NotNull(View<LM_View>());
            Assert.Null(View<GameResultView>());
            // Gold is the same after the map opens, so the take was granted only once.
            Assert.Equal(380, account.gold.value);
        }

        [Fact]
        public void DoubleWatchesAnAdForTheTotalOnceMoreThenGoesHome()
        {
            StartAtHome();
            var result = OpenResult("level_1", 1, 1, 3, AwardDef.NewGoldAward(40));
            Click(result, "m_doubleTakeButton");
            Wait(1);
            // Double grants the 80 total twice on top of the 300 start.
            Assert.Equal(300 + 80 + 80, account.gold.value);
            Assert.Null(View<GameResultView>());
            // Home, under the week bonus still not taken.
            Back();
            Assert.NotNull(View<MainMenuView>());
        }

        [Fact]
        public void ReplayAtTheSameStarsGrantsOnlyTheAwardsAndLoadsTheLevelAgain()
        {
            StartAtHome();
            var result = OpenResult("level_2", 2, 3, 3, AwardDef.NewGoldAward(40));
            // Old and new stars are both 3, so the stars give 0, only the 40-gold award counts,
            // and no new record is shown.
            Assert.Equal("Reward: 0", Text(result, "m_starsReward"));
            Assert.Equal("Reward: 40", Text(result, "m_doubleTakeAmountText"));
            Assert.Null(Child(result, "m_newRecordRoot"));
            Click(result, "m_replayButton");
            Wait(1);
            // 300 + 40: replay grants the award once, not doubled.
            Assert.Equal(340, account.gold.value);
            Assert.Equal("Level_2", SceneManager.GetActiveScene().name);
            Assert.NotNull(View<GameView>());
        }

        [Fact]
        public void TheFirstClearOfTheSeventhLevelOffersTheStarterPackAndALaterOneOpensTheMap()
        {
            StartAtHome();
            // Going from 0 to 1 star on level 7 is the first clear, which shows the starter pack
            // instead of the map.
            Click(OpenResult("level_7", 7, 0, 1), "m_takeButton");
            Wait(1);
            Assert.NotNull(View<StarterpackView>());
            Assert.Null(View<LM_View>());

            // Going from 1 to 2 stars is not a first clear, so the map opens.
            Click(OpenResult("level_7", 7, 1, 2), "m_takeButton");
            Wait(1);
            Assert.Null(View<StarterpackView>());
            Assert.NotNull(View<LM_View>());
        }
    }
}
