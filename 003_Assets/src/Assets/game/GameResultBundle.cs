using Assets.game.model.levels;
using Assets.game.model.shared.award;

namespace Assets.game
{
    /// <summary>
    /// Outcome of a finished level, passed to the result scene and to analytics.
    /// </summary>
    public class GameResultBundle
    {
        public int levelNum;
        public LevelDef levelDef;
        public int oldStars;
        public int newStars;
        public AwardDef[] awards;
    }
}
