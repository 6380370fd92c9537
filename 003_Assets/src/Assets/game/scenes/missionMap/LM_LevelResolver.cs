/*
 * Resolves every level model to the same level view key, whatever the model's type.
 */
using DraneTro.Arch.View;

namespace Assets.game.scenes.missionMap {

using static Defines.UI;

internal class LM_LevelResolver : IViewResolver {

  public static readonly IViewResolver Instance = new LM_LevelResolver();

  public string Resolve(IHasKey model) {
    return LevelsMap_Level;
  }
}

}
