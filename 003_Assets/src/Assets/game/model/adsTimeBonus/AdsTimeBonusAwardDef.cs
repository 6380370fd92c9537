/*
 * Timing and amounts of one ad time bonus award, from config.
 */
namespace Assets.game.model.adsTimeBonus
{
    public class AdsTimeBonusAwardDef
    {
        public double intervalMinutes;
        public int awardMin;
        public float awardRoulettePercent;
    }
}
