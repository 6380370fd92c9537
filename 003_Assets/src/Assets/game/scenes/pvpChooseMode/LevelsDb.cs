/*
 * An asset holding the PvP game settings and two multiplayer maps, pvp and race. Load reads it
 * from Resources at "config/MultiplayerLevelsDb" and returns null if no asset is there.
 */
using Assets.game.model.levels;
using Assets.game.scenes.pvpGame;
using UnityEngine;

namespace Assets.game.scenes.pvpChooseMode {

[CreateAssetMenu(menuName = "LevelsDb", fileName = "LevelsDb")]
public class LevelsDb : ScriptableObject {

  [SerializeField]
  private PvpGameStateMachine.Settings _settings;

  [Header("Maps")]
  [SerializeField]
  private LevelDef _pvp;
  [SerializeField]
  private LevelDef _race;

  #region API

  public static LevelsDb Load() {
    return Resources.Load<LevelsDb>("config/MultiplayerLevelsDb");
  }

  public PvpGameStateMachine.Settings Settings => _settings;
  public LevelDef Pvp => _pvp;
  public LevelDef Race => _race;

  #endregion
}

}
