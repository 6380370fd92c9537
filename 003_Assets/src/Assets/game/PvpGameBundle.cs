using Assets.game.model.levels;

namespace Assets.game
{
    public class PvpGameBundle : GameBundle
    {
        /// <summary>
        /// The room type to join ("pvp" or "race"), so only players of the same mode meet.
        /// </summary>
        public readonly string Type;

        public PvpGameBundle(LevelDef levelDef, string type) : base(levelDef)
        {
            Type = type;
        }
    }
}
