using Assets.game.model.levels;

namespace Assets.game
{
    /// <summary>
    /// What a game scene is opened with: the level to load.
    /// </summary>
    public abstract class GameBundle
    {
        public readonly LevelDef levelDef;

        protected GameBundle(LevelDef levelDef)
        {
            this.levelDef = levelDef;
        }
    }
}
