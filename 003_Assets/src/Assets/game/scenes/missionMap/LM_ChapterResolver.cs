/*
 * Maps a chapter view model to the view key for its kind, checked in the order locked, revealed,
 * coming soon, and returns null for any other model.
 */
using Assets.game.views.levelsMap.chapters;
using DraneTro.Arch.View;

namespace Assets.game.scenes.missionMap {

using static Defines.UI;

internal class LM_ChapterResolver : IViewResolver {

  public static readonly IViewResolver Instance = new LM_ChapterResolver();

  public string Resolve(IHasKey model) {
    if (model is ILMLockedChapter) {
      return LevelsMap_LockedChapter;
    }
    if (model is ILMRevealedChapter) {
      return LevelsMap_RevealedChapter;
    }
    if (model is ILMComingSoonChapter) {
      return LevelsMap_ComingSoonChapter;
    }
    return null;
  }
}

}
