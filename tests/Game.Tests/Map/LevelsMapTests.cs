/*
 * Checks the levels map built from the account's finished and opened levels: its chapter list, its
 * level cells and how taps on open and locked cells are routed. It also checks the two ways a
 * locked chapter opens, by meeting its level and star conditions or by paying gold. Levels are
 * marked finished through Finish. The list is scrolled to its end before locked chapters are
 * searched.
 */
using System.Linq;
using Assets.game.model.shared.award;
using Assets.game.views.alertBox;
using Assets.game.views.currencies;
using Assets.game.views.levelInfo;
using Assets.game.views.levelsMap;
using Assets.game.views.levelsMap.chapters;
using Assets.game.views.levelsMap.gridItems;
using Assets.game.views.mainMenu;
using DraneTro.Arch.View;
using UnityEngine;
using Xunit;

namespace Game.Tests.Map
{
    public class LevelsMapTests : MapTest
    {
        // A drag of the chapter list to its end, as ScrollRect does it: the content moves, then onValueChanged.
        private static void ScrollToEnd()
        {
            var list = View<LM_ChaptersListView>();
            // The offset is the content height minus the visible height, which is the furthest the
            // list can move.
            Collection.Lists.Scroll(list, list.scroll.content.sizeDelta.y - list.rectTransform.rect.height);
        }

        private static LM_LockedChapterView Locked(string num)
        {
            // Single picks the locked chapter by its header text and fails if none or more than
            // one matches.
            return Object.FindObjectsOfType<LM_LockedChapterView>().Single(view => Text(view.m_headerView, "m_numText") == "Chapter " + num);
        }

        [Fact]
        public void MapShowsChaptersAndLevelsAndRoutesTheirTaps()
        {
            var map = OpenMap();
            Finish("level_1", 3, 65);
            account.AddLevel("level_2");
            // A frame passes so that the map shows the level added after it opened.
            Wait(Frame);
            var chapters = map.model.chapters;
            // The list holds one revealed chapter, three locked ones and a coming-soon entry, and
            // only 2 of the 5 count as scrollable.
            Assert.Equal(new[] { "LMRevealedChapter", "LMLockedChapter", "LMLockedChapter", "LMLockedChapter", "LMComingSoonChapter" },
                chapters.items.Select(item => item.GetType().Name));
            Assert.Equal(2, ((IWithScrollableItemsCount)chapters).scrollableItemsCount);

            var chapter = View<LM_RevealedChapterView>();
            Assert.Equal("Chapter 1", Text(chapter.m_headerView, "m_numText"));
            Assert.Equal("First steps", Text(chapter.m_headerView, "m_nameText"));
            // 65 seconds show as 1:05. Level 2 is open but not finished, so it has neither a time
            // nor a lock, while level 3 stays locked.
            Assert.Equal("1:05", Text(Cell("1"), "m_timeText"));
            Assert.Equal(3, Cell("1").model.stars.value);
            Assert.Equal("", Text(Cell("2"), "m_timeText"));
            Assert.Null(Child(Cell("2"), "m_lock"));
            Assert.NotNull(Child(Cell("3"), "m_lock"));

            Click(Cell("3"), "m_button");
            // A tap on a locked cell shows a toast instead of the level info, and the toast is
            // gone three seconds later.
            Assert.Equal("Complete the previous levels first", Text(View<CurrenciesView>(), "m_toast"));
            Assert.Null(View<LevelInfoView>());
            Wait(3);
            Assert.Null(Child(View<CurrenciesView>(), "m_toast"));
            Click(Cell("1"), "m_button");
            Assert.Equal("Level 1", Text(View<LevelInfoView>(), "m_levelNumText"));
            Back();
            Assert.Null(View<LevelInfoView>());

            // Back: Home, under the week bonus still not taken.
            Back();
            Wait(1);
            Assert.Null(View<LM_View>());
            Back();
            Assert.NotNull(View<MainMenuView>());
        }

        [Fact]
        public void AChapterWhosePreviousLevelsAreFinishedWithEnoughStarsOpensOnConfirm()
        {
            OpenMap();
            Finish("level_1", 3, 65);
            Finish("level_2", 2, 80);
            Finish("level_3", 1, 200);
            ScrollToEnd();
            // Levels 1 to 3 are all finished and their stars add up to 3 + 2 + 1 = 6, so both
            // conditions of chapter 2 are met.
            Assert.True(Child(Locked("2").m_completeAllLevels, "m_unlockedToggle").GetComponent<UnityEngine.UI.Toggle>().isOn);
            Assert.Equal("Stars: 6/6", Text(Locked("2").m_collectStars, "m_descriptionText"));
            Click(Locked("2"), "m_unlockButton");
            var alert = View<AlertBoxView>();
            Assert.Equal("New chapter", Text(alert, "m_title"));
            // Confirming adds chapter 2 to the account and opens its first level, level_4.
            Click(alert, "m_positioveButton");
            Assert.Equal(new[] { "chapter_1", "chapter_2" }, account.chapters.value);
            Assert.True(account.HasLevel(Level("level_4")));
            Assert.Equal("Chapter 2", Text(Object.FindObjectsOfType<LM_RevealedChapterView>().Last().m_headerView, "m_numText"));
            Assert.NotNull(Cell("4"));
        }

        [Fact]
        public void AChapterWhoseLevelsAreNotAllFinishedIsBoughtWithGoldAndOpensWithTheLevelsBeforeIt()
        {
            OpenMap();
            // Six stars, as chapter 2 asks, but level 3 never finished.
            Finish("level_1", 3, 30);
            Finish("level_2", 3, 40);
            ScrollToEnd();
            var chapter3 = (ILMLockedChapter)View<LM_View>().model.chapters.items[2];
            Assert.False(chapter3.canUnlock.value);

            // 300 gold for a 1000 gold chapter: refused, nothing spent or opened.
            Click(Locked("2"), "m_unlockButton");
            var alert = View<AlertBoxView>();
            Assert.Equal("Locked chapter", Text(alert, "m_title"));
            Assert.Equal("Open for 1000 gold", Text(alert, "m_positiveText"));
            // The positive button closes the alert without buying, since 300 gold is short of
            // 1000.
            Click(alert, "m_positioveButton");
            Wait(1);
            Assert.Null(View<AlertBoxView>());
            Assert.Equal(300, account.gold.value);
            Assert.Equal(new[] { "chapter_1" }, account.chapters.value);

            // 700 more makes exactly 1000, so the same taps now lead on to a purchase
            // confirmation.
            account.AddAward(AwardDef.NewGoldAward(700));
            Click(Locked("2"), "m_unlockButton");
            Click(View<AlertBoxView>(), "m_positioveButton");
            Wait(1);
            Assert.Equal("Buy for 1000 gold?", Text(View<AlertBoxView>(), "m_message"));
            Click(View<AlertBoxView>(), "m_positioveButton");
            Wait(1);
            // All 1000 gold is spent. Level_3, never reached before, opens along with level_4,
            // while level_5 stays closed.
            Assert.Equal(0, account.gold.value);
            Assert.Equal(new[] { "chapter_1", "chapter_2" }, account.chapters.value);
            Assert.True(account.HasLevel(Level("level_3")));
            Assert.True(account.HasLevel(Level("level_4")));
            Assert.False(account.HasLevel(Level("level_5")));
        }
    }
}
