/*
 * Builds the chapter map from LevelsRepo. Each chapter is revealed or locked depending on whether
 * the account owns it, and a fixed coming-soon entry follows the last one. In revealed chapters,
 * levels are numbered continuously across chapters; tapping an unlocked level opens level info,
 * while a locked one shows a toast. A locked chapter shows two conditions, every earlier level
 * completed and enough stars, and tapping it either unlocks it for free through an alert or offers
 * to buy it with BuyItemCommand. Displayed values are Atom.Func lambdas that read account state.
 */
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.model.levels;
using Assets.game.scenes.commands;
using Assets.game.scenes.helpers;
using Assets.game.views.levelsMap;
using Assets.game.views.levelsMap.chapters;
using Assets.game.views.levelsMap.gridItems;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Unity;
using static DraneTro.Localization.Localization;
using System;
using System.Linq;
using Assets.game.logic.levelsRepo;
using Assets.game.model.shared.price;
using Localization = DraneTro.Localization;

namespace Assets.game.scenes.missionMap {

using static Defines.UI;

internal class MissionMapScene : SingleViewScene<LM_View, ILevelMap> {

  private readonly IAccount m_account = Locator.Resolve<IAccount>();
  private readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();
  private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
  private readonly PriceHelper m_priceHelper = new PriceHelper();

  public MissionMapScene() {
    SetHeader(new HeaderState {
      back = true,
      gold = true,
      ticket = true,
      settings = false,
      footer = true
    });
    CreateView(LevelsMap, CreateLevelsMapModel());
    view.Show();
  }

  protected override void OnBack() {
    router.OpenHome();
  }

  public Future Load(ProgressHandler progress) {
    // This scene has no loading step; it returns Future.Value() directly.
    return Future.Value();
  }

  private ILevelMap CreateLevelsMapModel() {
    // The scroll count is min(owned chapters + 1, total chapters). For example, 2 owned out of 5
    // gives 3, and 5 out of 5 gives 5. index+1 gives chapters 1-based numbers. Union places the
    // coming-soon model after the chapters.
    return new LevelMap(new CollectionViewModelWithScrollCount(
        () => m_levelsRepo.GetChapters()
            .Select((chapterDef, index) => CreateChapter(index+1, chapterDef))
            .Union(new IHasKey[] {
                new LMComingSoonChapter("comingsoon")})
            .ToArray(),
        Atom.Func(() => Math.Min(m_account.chapters.value.Length+1, m_levelsRepo.GetChapters().Length)),
        LM_ChapterResolver.Instance)
    );
  }

  private IHasKey CreateChapter(int num, ChapterDef chapterDef) {
    return m_account.HasChapter(chapterDef.key) ?
        CreateRevealedChapterViewModel(num, chapterDef) :
        CreateLockedChapterViewModel(num, chapterDef);
  }

  private IHasKey CreateRevealedChapterViewModel(int num, ChapterDef chapterDef) {
    // This is the number of levels in all earlier chapters. With chapters of 10 and 12 levels,
    // chapter 3 starts at 22, so its first level shows 23.
    var levelsStartIndex = m_levelsRepo.GetChapters().Take(num - 1).Sum(def => def.levels.Length);

    return new LMRevealedChapter(
        chapterDef.key + " revealed",
        CreateChapterHeader(num, chapterDef),
        new CollectionViewModel(() =>
            chapterDef.levels.Select((levelDef, index) => CreateLevel(levelsStartIndex + index + 1, levelDef)).ToArray()
        , LM_LevelResolver.Instance));
  }

  private IHasKey CreateLevel(int num, LevelDef levelDef) {
    var unlocked = Atom.Func(()=> m_account.HasLevel(levelDef));
    // Level data is only looked up for unlocked levels. Locked levels, or levels with no data,
    // show an empty time and 0 stars.
    var data = Atom.Func(()=> unlocked.value ? m_account.GetDataForLevel(levelDef.key) : null);

    return new LMLevel(levelDef.key,
        Atom.Func(()=> (num).ToString()),
        Atom.Func(()=> unlocked.value && data.value != null ? StringifySeconds(data.value.seconds) : string.Empty),
        unlocked,
        Atom.Func(()=> unlocked.value && data.value != null ? data.value.stars : 0),
        ()=> {
          if (unlocked.value) {
            LoadLevelInfo(num, levelDef);
          }
          else {
            context.Toast("LEVELSMAP_CHAPTER_LOCKED".Localize());
          }
        });
  }

  private void LoadLevelInfo(int levelNum, LevelDef levelDef) {
    router.OpenLevelInfo(new LevelInfoBundle {
      levelNum = levelNum,
      levelDef = levelDef
    });
  }

  private IHasKey CreateLockedChapterViewModel(int num, ChapterDef chapterDef) {
    // SelectMany is deferred, so prevLevels is enumerated again each time the atoms below are
    // evaluated.
    var prevChapter = m_levelsRepo.GetPrevChapter(chapterDef);
    var prevLevels = m_levelsRepo.GetPrevChapters(chapterDef).SelectMany(c => c.levels);

    // Every level of the earlier chapters must be owned by the account and must have recorded
    // data.
    var isLevelsCompleted = Atom.Func(()=> {
      foreach (var levelDef in prevLevels) {
        if (!m_account.HasLevel(levelDef)) return false;
        var data = m_account.GetDataForLevel(levelDef.key);
        if (data == null) return false;
      }
      return true;
    });

    var starsCollected = Atom.Func(()=> prevLevels.Sum(lvl => {
      var data = m_account.GetDataForLevel(lvl.key);
      return data?.stars ?? 0;
    }));

    // For example, 27 stars collected against starsToNext 30 gives false.
    var isStarsCollected =
        Atom.Func(()=> starsCollected.value >= prevChapter.starsToNext);

    var canUnlock =
        Atom.Func(()=> isLevelsCompleted.value && isStarsCollected.value);

    // The chapter is tappable when it can be unlocked for free or has a price type other than
    // None. Tapping unlocks it if the conditions are met, and otherwise offers to buy it.
    return new LMLockedChapter(
        chapterDef.key + " locked",
        CreateChapterHeader(num, chapterDef),
        new LMChapterLock(isLevelsCompleted, Atom.Func(()=> string.Empty)),
        new LMChapterLock(isStarsCollected, Atom.Func(()=> "LEVELSMAP_CHAPTER_LOCK_STARS".Localize(
            "current", starsCollected.value, "total", prevChapter.starsToNext))),
        Atom.Func(()=> canUnlock.value || chapterDef.price.type != PriceType.None),
        ()=> {
          if (canUnlock.value) {
            OpenChapter(chapterDef);
          }
          else {
            BuyChapter(chapterDef);
          }
        });
  }

  private void OpenChapter(ChapterDef chapterDef) {
    var prevChapter = m_levelsRepo.GetPrevChapter(chapterDef);

    var title = Localization.Localization.Localize("LEVELSMAP_CHAPTER_UNLOCK_POPUP_TITLE");
    var message = Localization.Localization.Localize("LEVELSMAP_CHAPTER_UNLOCK_POPUP_DESC",
        "prev_chapter", Localization.Localization.Localize(prevChapter.name));
    var ok = Localization.Localization.Localize("LEVELSMAP_CHAPTER_UNLOCK_POPUP_OK");

    // Only a Positive answer grants the chapter and its first level and records the analytics
    // event.
    router.Alert(title, message, true, ok).Then(button => {
      if (button == AlertButton.Positive) {
        m_account.AddChapter(chapterDef.key);
        m_account.AddLevel(chapterDef.levels[0].key);
        
        m_analytics.OpenChapter(chapterDef.key);
      }
    });
  }

  private void BuyChapter(ChapterDef chapterDef) {
    var prevChapter = m_levelsRepo.GetPrevChapter(chapterDef);

    var title = Localization.Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_TITLE");
    var message = Localization.Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_DESC",
        "chapter", Localization.Localization.Localize(chapterDef.name),
        "prev_chapter", Localization.Localization.Localize(prevChapter.name));
    var ok = Localization.Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_OK",
        "price", m_priceHelper.GetLocalizedPrice(chapterDef.key, chapterDef.price));
    var no = Localization.Localization.Localize("LEVELSMAP_CHAPTER_BUY_POPUP_NO");

    // A Full purchase result grants every level of the previous chapter plus this chapter's first
    // level and the chapter itself. BuyChapter analytics runs after the command in this branch,
    // whatever the result.
    Future.Value()
        .Then(()=> router.Alert(title, message, true, ok, no))
        .Then(button => {
          if (button == AlertButton.Positive) {
            return Future.Value()
                .Then(()=> context.ExecuteCommand(new BuyItemCommand(chapterDef.key, chapterDef.price)))
                .Then(result => {
                  if (result == BuyItemCommandResult.Full) {
                    foreach (var levelDef in prevChapter.levels) {
                      m_account.AddLevel(levelDef.key);
                    }
                    m_account.AddLevel(chapterDef.levels[0].key);
                    m_account.AddChapter(chapterDef.key);
                  }
                })
                .Then(()=> {
                  m_analytics.BuyChapter(chapterDef.key);
                });
          }
          // Any answer other than Positive ends the chain with a completed future.
          return Future.Value();
        });
  }

  private ILMChapterHeader CreateChapterHeader(int num, ChapterDef chapterDef) {
    // The header shows the chapter's display number and its localized name.
    return new LMChapterHeader(
        Atom.Func(()=> "LEVELSMAP_CHAPTER_NUM".Localize("num", num)),
        Atom.Func(()=> chapterDef.name.Localize()));
  }
  
  /// <summary>
  /// Formats as minutes:seconds with two-digit seconds, for example 125 gives "2:05".
  /// </summary>
  private static string StringifySeconds(int seconds) => $"{seconds / 60}:{seconds % 60:00}";
}

}
