/*
 * The data the level info dialog opens with: the level number and its definition.
 */
using Assets.game.model.levels;

namespace Assets.game
{
    public class LevelInfoBundle
    {
        public int levelNum;
        public LevelDef levelDef;
    }
}
