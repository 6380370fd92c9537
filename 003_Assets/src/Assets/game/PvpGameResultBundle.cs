using Assets.game.model.shared.award;

namespace Assets.game
{
    /// <summary>
    /// Outcome of a race: the place (0 for a loss), the rating change and the awards.
    /// </summary>
    public struct PvpGameResultBundle
    {
        public AwardDef[] awards;
        public bool isWin;
        public int position;
        public int rating;
    }
}
