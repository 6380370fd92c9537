using Assets.game.model.levels;

namespace Assets.game
{
    public class SingleGameBundle : GameBundle
    {
        /// <summary>
        /// The level's number across all chapters, as the map shows it.
        /// </summary>
        public readonly int levelNum;

        public SingleGameBundle(LevelDef levelDef, int levelNum) : base(levelDef)
        {
            this.levelNum = levelNum;
        }
    }
}
