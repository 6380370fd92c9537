/*
 * Opens the info view of a finished level from the map. It checks the view's star tiers and that
 * Play loads that level's scene.
 */
using System.Linq;
using Assets.game.views.game;
using Assets.game.views.levelInfo;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.Map
{
    public class LevelInfoTests : MapTest
    {
        [Fact]
        public void LevelInfoShowsTheStarTiersAndPlayLoadsTheLevel()
        {
            OpenMap();
            Finish("level_1", 2, 70);
            Click(Cell("1"), "m_button");
            var info = View<LevelInfoView>();
            Assert.Equal("Level 1", Text(info, "m_levelNumText"));
            // 50 is the sum of the three tiers, 25 + 15 + 10. The two stars earned unlock tiers 2
            // and 1 but not tier 3.
            Assert.Equal("Reward: 50", Text(info, "m_rewardText"));
            var tiers = info.model.stars;
            Assert.Equal(new[] { 3, 2, 1 }, tiers.Select(tier => tier.star.value));
            Assert.Equal(new[] { false, true, true }, tiers.Select(tier => tier.unlocked.value));
            Assert.Equal(new[] { "+25", "+15", "+10" }, tiers.Select(tier => tier.reward.value));

            // Play closes the view and loads Level_1 with its game view.
            Click(info, "m_playButton");
            Wait(1);
            Assert.Null(View<LevelInfoView>());
            Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
            Assert.NotNull(View<GameView>());
        }
    }
}
