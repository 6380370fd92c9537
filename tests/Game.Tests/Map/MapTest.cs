using System.Linq;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.logic.levelsRepo;
using Assets.game.model.levels;
using Assets.game.views.levelsMap;
using Assets.game.views.levelsMap.gridItems;
using Assets.game.views.mainMenu;
using DraneTro.Unity;

namespace Game.Tests.Map
{
    // The map's tests start on Home with the first week bonus closed; a level is finished the way the level scene saves it.
    public abstract class MapTest : GameTest
    {
        // Home, then Play: the levels map.
        protected static LM_View OpenMap()
        {
            StartAtHome();
            Click(View<MainMenuView>(), "m_playButton");
            Wait(1);
            return View<LM_View>();
        }

        // The map's cell of the level with that number.
        protected static LM_LevelView Cell(string num)
        {
            return UnityEngine.Object.FindObjectsOfType<LM_LevelView>().Single(cell => Text(cell, "m_numText") == num);
        }

        protected static LevelDef Level(string key)
        {
            return Locator.Resolve<LevelsRepo>().GetChapters().SelectMany(chapter => chapter.levels).Single(level => level.key == key);
        }

        protected static void Finish(string level, int stars, int seconds)
        {
            account.AddLevel(level);
            account.SaveDataForLevel(level, new LevelData { stars = stars, seconds = seconds });
        }
    }
}
